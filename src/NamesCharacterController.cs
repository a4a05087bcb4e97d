using UnityEngine;

/// <summary>
/// A character of the names minigame. A click while a ticket is shown answers whether the ticket
/// bears this character's name.
/// </summary>
public class NamesCharacterController : MonoBehaviour
{
    private void OnMouseDown()
    {
        GameObject ticket = GameObject.FindGameObjectWithTag("Ticket");
        if (ticket != null)
        {
            FindObjectOfType<MinigameNamesManager>().Match(ticket.name == gameObject.name);
        }
    }
}
