/*
 * Empty class with no members, state or behavior.
 */
using UnityEngine;

public class CModule
{
}
