using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SketchTests {
	const int Pen = 0, Marker = 1, Eraser = 2, CameraTool = 3, Undo = 4, Redo = 5, Clear = 6, Red = 7, Blue = 9, White = 12;

	// From the start of a heart scene, the sketch entry of the main info box opens the palette.
	static void OpenSketch(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Assert.True(Host.Click("Sketch"));
		Player.Frame();
		Assert.NotNull(SketchPaletteInfoBox.instance);
	}

	// The palette's buttons in drawing order: the tools, undo, redo, clear, then the six colours.
	static void Press(int button){
		List<Player.Control> buttons = Player.controls.FindAll(c => (c.kind == "Toggle" || c.kind == "Button")
			&& c.text == "" && SketchPaletteInfoBox.instance.bounds.Contains(c.rect.center));
		Assert.Equal(13, buttons.Count);
		Host.Click(buttons[button].rect.center.x, buttons[button].rect.center.y);
	}

	static int Dots() => Player.controls.FindAll(c => c.kind == "Texture" && c.text == "white").Count;

	[Fact]
	public void SketchEntryOpensPaletteThatDrawsUndoesRedoesClearsAndCloses(){
		OpenSketch();
		Vector3 view = CameraControl.instance.rotation;
		Host.Drag(500, 400, 600, 450);
		Assert.Equal(view, CameraControl.instance.rotation); // the pen takes the mouse from the camera
		int stroke = Dots();
		Assert.True(stroke > 50);
		Press(Undo);
		Assert.Equal(0, Dots());
		Press(Redo);
		Assert.Equal(stroke, Dots());
		Host.Drag(500, 500, 600, 500);
		Press(Clear);
		Assert.Equal(0, Dots());
		Press(CameraTool);
		Host.Drag(500, 400, 600, 450);
		Assert.Equal(0, Dots());
		Assert.NotEqual(view, CameraControl.instance.rotation);
		Assert.True(Host.Click("x"));
		Assert.Null(SketchPaletteInfoBox.instance);
		Assert.Null(GameObject.Find("sketch"));
		Assert.Null(GameObject.Find("pen"));
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void OneToolAndOneColourAreSelectedAtATime(){
		OpenSketch();
		Press(Marker);
		Press(Pen);     // the marker, drawn after the pen, would set its size again if still selected
		Assert.Equal(1.3f, DrawingOptions.size);
		Assert.Equal(1f, GUIControl.pickedColor.a);
		Press(White);
		Press(Red);
		Assert.Equal(new Color(213f / 255f, 41f / 255f, 18f / 255f, 1f), GUIControl.pickedColor);
	}

	[Fact]
	public void NewStrokeEmptiesRedo(){
		OpenSketch();
		Host.Drag(500, 400, 600, 400);
		Press(Undo);
		Host.Drag(500, 500, 540, 500);
		int second = Dots();
		Press(Redo);
		Assert.Equal(second, Dots());
	}

	[Fact]
	public void EraserKeepsTheToolsAlphaAndWipesWhatItCrosses(){
		OpenSketch();
		Press(Marker);
		Host.Drag(500, 400, 700, 400);
		int drawn = Dots();
		Press(Eraser);
		Assert.False(DrawingOptions.isBrush);
		Assert.Equal(0.5f, GUIControl.pickedColor.a);
		Press(Blue);
		Assert.Equal(new Color(0f, 158f / 255f, 225f / 255f, 0.5f), GUIControl.pickedColor);
		Host.Drag(600, 350, 600, 450);
		Assert.InRange(Dots(), 1, drawn - 1);
	}
}
