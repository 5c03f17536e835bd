/*
 * A WidgetSwitcher whose content drawing does nothing.
 */
using UnityEngine;

public class IllnessSwitcher : WidgetSwitcher {

	protected override void DrawContent () {
	}

}
