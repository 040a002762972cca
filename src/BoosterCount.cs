/*
 * Converts a spell kind and count pair to and from JSON text. Reading starts from SpellKind.None,
 * and writing leaves out None and zero.
 */
using UnityEngine;
using Boomlagoon.JSON;

[System.Serializable]
public class BoosterCount {

    public SpellKind spellKind;
    public int count;

	public BoosterCount () {

	}

	//************** SERIALIZATION FUNCTIONS  ***************

	public static BoosterCount Deserialize(string s){
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static BoosterCount DeserializeJson(JsonObject source){

		if (source == null)
			return null;

        BoosterCount target = new BoosterCount();

        // None remains when the decoded name is empty or Enum.Parse throws; the failure is only
        // logged, so count is still read.
        target.spellKind = SpellKind.None;
        try
        {
            var decoded = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("spellKind"));
            if (decoded != string.Empty)
                target.spellKind = (SpellKind)System.Enum.Parse(typeof(SpellKind), decoded);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }

        // The count is stored as a long, and this cast mirrors the widening done in SerializeJson.
        target.count = (int)source.GetLong("count");

		return target;
	}

	public string Serialize(){
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson(){

		var target = new JsonObject ();

        // Default values are skipped, so the output holds only non-default fields.
        if (spellKind != SpellKind.None)
            target.Add("spellKind", Utils.EncodeNonAsciiCharacters(this.spellKind.ToString()));

        if (count != 0)
            target.Add ("count", (long)count);

		return target;
	}
}
