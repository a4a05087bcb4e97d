/*
 * A choice-event card asset: options to pick from, plus the resolution drawn last.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Event Card", menuName ="Event Card")]
public class EventCard : BasicCard
{  
    public EventResolution resolution;
    public EventOption[] options;
}
