/*
 * Option asset on a choice card: a text, a cost checked against the coins, and resolutions from
 * which one is drawn at random.
 */
using UnityEngine;
[CreateAssetMenu(fileName ="New Event Option", menuName ="Event Option")]
public class EventOption : ScriptableObject
{
   public string description;
   public EventResolution[] resolutions = new EventResolution[6];
   public int cost;

    public void Print()
   {
   }
}
