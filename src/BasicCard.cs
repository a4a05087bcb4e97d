/*
 * Base card data asset holding a display name and a description text.
 */
using UnityEngine;

public class BasicCard : ScriptableObject
{
   public string name;
   public string description;
}
