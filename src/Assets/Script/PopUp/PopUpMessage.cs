/*
 * Inherits Message's callbacks and nested types and adds no members.
 */
using UnityEngine;

public class PopUpMessage : Message
{

}
