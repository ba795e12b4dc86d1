/*
 * Declares an empty Service class with no members.
 */
using UnityEngine;

public class Service
{

}
