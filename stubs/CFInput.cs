// Stand-in for Control Freak's touch input: the buttons held are a set that the example and tests fill.
using System.Collections.Generic;

public static class CFInput {
	public static HashSet<string> held = new HashSet<string>();
	public static bool GetButton (string name) => held.Contains(name);
}
