/*
 * Reads one boost entry: its kind from the "sub_type" key, a float value, and start and end times
 * from "s_dtm" and "e_dtm".
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;

[Version("v4")]
public class BoostResponse
{
	public int idx { get; private set; }
	public int type { get; private set; }

	public float value = 0;
	public int s_dtm = 0;
	public int e_dtm = 0;
	
    public void FromJson(Dictionary<string, object> json)
    {
		type = json.GetInt("sub_type");
		value = json.GetFloat("value");
		s_dtm = json.GetInt("s_dtm");
		e_dtm = json.GetInt("e_dtm");		
    }
}
