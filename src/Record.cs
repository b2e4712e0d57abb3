/*
 * Builds an in-memory tree from the world, field and area sheets on first use, then takes the
 * server's states onto it and reads them back. Every accessor reaches Build directly or through
 * GetWorld, GetArea or currentField, so no call order is required.
 */
using System.Collections.Generic;

/// <summary>
/// The player's story progress (user.record): every world, field and area of the sheets, with
/// the states and counts the server keeps. The current field is the last one open.
/// </summary>
public class Record
{
	List<World> worlds;
	List<Field> fields;
	Dictionary<string, Area> areas;
	public int currentCellNo;

	void Build()
	{
		// worlds doubles as the built flag, so the sheets are read once and later sheet changes
		// are not picked up.
		if (worlds != null) return;
		worlds = new List<World>();
		fields = new List<Field>();
		areas = new Dictionary<string, Area>();
		foreach (WorldData w in WorldSheet.sheet.GetAllItems()) worlds.Add(new World(w));
		foreach (FieldData f in FieldSheet.sheet.GetAllItems())
		{
			// A field whose world is missing is skipped, and so are that field's areas.
			World w = worlds.Find(x => x.no == f.worldNo);
			if (w != null) fields.Add(new Field(f, w));
		}
		foreach (AreaData a in AreaSheet.sheet.GetAllItems())
		{
			Field f = fields.Find(x => x.no == a.fno);
			if (f == null) continue;
			Area area = new Area(a, f);
			f.areas.Add(area);
			areas.Add(a.no, area);
		}
	}

	public List<World> GetWorldList() { Build(); return worlds; }

	public World GetWorld(string wno) { Build(); return worlds.Find(w => w.no == wno); }

	public List<Field> GetFieldList(string wno) { Build(); return fields.FindAll(f => f.world.no == wno); }

	public Area GetArea(string ano)
	{
		Build();
		Area a;
		// A null ano returns null before the lookup, since TryGetValue throws on a null key.
		return ano != null && areas.TryGetValue(ano, out a) ? a : null;
	}

	public void SetWorld(string wno, WorldStatus status)
	{
		World w = GetWorld(wno);
		if (w != null) w.status = status;
	}

	public void SetField(string fno, FieldStatus status)
	{
		Build();
		Field f = fields.Find(x => x.no == fno);
		if (f != null) f.status = status;
	}

	public void SetArea(string ano, AreaStatus status)
	{
		Area a = GetArea(ano);
		if (a != null) a.status = status;
	}

	public void InitArea(string ano, AreaResponse r)
	{
		Area a = GetArea(ano);
		if (a != null) a.Set(r);
	}

	public bool IsEndArea(string ano)
	{
		Area a = GetArea(ano);
		return a != null && a.isEnd;
	}

	public Field currentField
	{
		get
		{
			Build();
			// The loop keeps the last open field in sheet order: with A open, B open and C closed
			// it returns B. With none open it returns the first field, and with no fields it
			// returns null.
			Field last = fields.Count > 0 ? fields[0] : null;
			foreach (Field f in fields) if (f.isOpen) last = f;
			return last;
		}
	}

	public World currentWorld { get { Field f = currentField; return f == null ? null : f.world; } }
}
