/*
 * Possible result of an option: a text shown to the player and a coin reward.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Event Resolution", menuName ="Event Resolution")]
public class EventResolution : ScriptableObject
{
   public string description;
   public int reward;

   public void Print()
   {
   }
}
