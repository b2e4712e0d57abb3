/*
 * Models one unlock condition. The GetOpenLimit factory builds a subclass from the data's type: a
 * minimum player level, a cleared area, or an owned character. The checks are computed live on
 * every isOpen read. Each ToString gives the localized requirement text. Any type without a case
 * gets a plain OpenLimit, which reports closed because _isOpen starts false.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public class OpenLimit
{
    private bool _isOpen = false;

    public OpenLimit(OpenLimitGroupData data)
    {
        this.data = data;
    }

    public OpenLimitGroupData data
    {
        get;
        private set;
    }

    public virtual bool isOpen
    {
        get { return _isOpen; }
        protected set { _isOpen = value; }
    }

    public static OpenLimit GetOpenLimit(OpenLimitGroupData data)
    {
        switch(data.type)
        {
            case OpenLimitType.Level:
            {
                return new OpenLimitLevel(data);
            }

            case OpenLimitType.AreaClear:
            {
                return new OpenLimitAreaClear(data);
            }

            case OpenLimitType.Character:
            {
                return new OpenLimitCharacter(data);
            }

            case OpenLimitType.Trophy:
            {
                return new OpenLimitThrophy(data);
            }
        }
        return new OpenLimit(data);
    }

    public override string ToString()
    {
        return GameString.GetString("msg_openlimit");
    }
}

public class OpenLimitLevel : OpenLimit
{
    private int level;

    public OpenLimitLevel(OpenLimitGroupData data) : base(data)
    {
        // values[0] must be an integer string, or int.Parse throws here.
        level = int.Parse(data.values[0]);
    }

    public override bool isOpen
    {
        get
        {
            // For example, a limit of 10 is open at player level 10 and above.
            return Reef.user.level >= level;
        }
    }
    public override string ToString()
    {
        return GameString.GetStringFormat("form_limit_lv", level);
    }
}

public class OpenLimitAreaClear : OpenLimit
{
    private string areaNo;
    private Area m_area;

    public OpenLimitAreaClear(OpenLimitGroupData data) : base(data)
    {
        areaNo = data.values[0];
    }

    private Area area
    {
        get
        {
            // The lookup is repeated on each read until it finds an area, and from then on the
            // area is cached.
            if(m_area == null)
            {
                m_area = Reef.user.record.GetArea(areaNo);
            }

            return m_area;
        }
    }

    public override bool isOpen
    {
        get
        {
            // An area number that the record doesn't know counts as closed.
            if(area == null)
            {
                return false;
            }

            return Reef.user.record.IsEndArea(area.no);
        }
    }

    public override string ToString()
    {
        // Hard areas get the hard label before the world, field and area indexes.
        string mode = area.isHard ? GameString.GetString("label_hard") : string.Empty;

        return mode + GameString.GetStringFormat("form_limit_area", GameString.GetName("world", area.world.idx), area.field.idx, area.idx);
    }
}

public class OpenLimitCharacter : OpenLimit
{
    private CharacterData m_character;
    private string charNo;

    public OpenLimitCharacter(OpenLimitGroupData data) : base(data )
    {
        charNo = data.values[0];
    }

    public CharacterData character
    {
        get
        {
            // The character data is loaded lazily, since it is needed only for the display name in
            // ToString.
            if(m_character == null)
            {
                m_character = CharacterSheet.sheet.GetItem(charNo);
            }

            return m_character;
        }
    }
    public override bool isOpen
    {
        get
        {
            // Goes by ownership of charNo. The cached data is not used here.
            return Reef.user.characters.ContainsCharacter(charNo);
        }
    }

    public override string ToString()
    {
        return GameString.GetStringFormat("form_limit_char", character.displayName);
    }
}
