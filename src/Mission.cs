/*
 * Loads mission data from JSON under Missions/ into the shared static MissionFactory.Current,
 * which later code reads; the int overload only turns the id into its file name.
 */
using System.Collections;
using System.Collections.Generic;

public static class MissionFactory
{

    public static Mission Current;

    public static void Load(int id)
    {
        Load(id.ToString());
    }

    public static void Load(string name)
    {
        JSONHelper<Mission> jsonHelper = new JSONHelper<Mission>();
        Current = jsonHelper.ParseFrom("Missions/" + name);
    }

}
public class Mission
{
    public int ID;
    public int[] FieldIDs;
    public ShipParams[] BotShips;
    public ShipParams[] PlayerShips;
    public int  Limit;
    public string Difficulty;

    public IEnumerable<FieldConfig> FieldConfigs
    {
        get
        {
            // Lazy iterator: each enumeration parses the Fields/ files again, one per id, in
            // FieldIDs order.
            foreach (int fieldID in FieldIDs)
            {
                JSONHelper<FieldConfig> helper = new JSONHelper<FieldConfig>();
                yield return helper.ParseFrom("Fields/" + fieldID);
            }
        }
    }
}
