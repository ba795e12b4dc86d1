/*
 * Declares an empty Receiver class with no members.
 */
using UnityEngine;

public class Receiver
{

}
