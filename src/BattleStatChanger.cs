/// <summary>
/// Holds eleven float stat modifiers, maxHp through recv_dmg; each starts at zero from its
/// initialiser and is set to zero again in the constructor.
/// </summary>
[Version("v4")]
public class BattleStatChanger
{
	public SecFloat maxHp = 0;
	public SecFloat atk = 0;
	public SecFloat def = 0;
	public SecFloat eva = 0;
	public SecFloat hit = 0;
	public SecFloat cri = 0;
	public SecFloat crit = 0;
	public SecFloat agg = 0;
	public SecFloat spd = 0;
	public SecFloat send_dmg = 0;
	public SecFloat recv_dmg = 0;

	public BattleStatChanger()
	{
		maxHp = 0;
		atk = 0;
		def = 0;
		eva = 0;
		hit = 0;
		cri = 0;
		crit = 0;
		agg = 0;
		spd = 0;
		send_dmg = 0;
		recv_dmg = 0;
	}
}
