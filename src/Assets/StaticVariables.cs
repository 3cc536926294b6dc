/*
 * Holds two global flags; touchInputEnabled switches click detection on or off and defaults to on.
 */
using UnityEngine;

public static class StaticVariables
{
    public static bool showForegrond = false;
    public static bool touchInputEnabled = true;
}
