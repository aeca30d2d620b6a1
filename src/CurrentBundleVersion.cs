/*
 * Exposes a fixed version string as one readonly static field.
 */
using UnityEngine;

static public class CurrentBundleVersion
{
	static public readonly string version = "1.0.0";
}
