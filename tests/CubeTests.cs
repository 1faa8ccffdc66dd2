/*
 * Tests cubeController's spawn button and explosion, using a cube prefab at (1, 2) whose
 * destructionController holds a remains prefab with selfDestruct. Clicks go through ClickGui and
 * the explosion is triggered with Space.
 */
using UnityEngine;
using Xunit;

public class CubeTests
{
	static cubeController Controller()
	{
		H.Scene(0);
		cubeController controller = H.Obj("Controller").AddComponent<cubeController>();
		controller.cubePrefab = Host.MakePrefab(H.Obj("Cube", typeof(destructionController)).At(1, 2));
		controller.cubePrefab.GetComponent<destructionController>().remains = Host.MakePrefab(H.Obj("Remains", typeof(selfDestruct)));
		return controller;
	}

	// GUI rects count y down from the top of the 960-pixel screen.
	static void ClickGui(float x, float y)
	{
		// A click at GUI y 30 becomes mousePosition y 930; pressing across one step and then
		// releasing makes a single click.
		Host.mousePosition = new Vector3(x, 960 - y, 0);
		Host.mouseButton = true;
		Host.Step();
		H.Release();
	}

	[Fact]
	public void New_Object_button_spawns_a_cube_only_while_none_lives()
	{
		cubeController controller = Controller();
		// x 300 misses the button and x 100 hits it; a second hit while the cube lives spawns
		// nothing.
		ClickGui(300, 30);
		Assert.True(controller.cubeCurrent == null);
		ClickGui(100, 30);
		GameObject cube = controller.cubeCurrent;
		Assert.Equal("Cube(Clone)", cube.name);
		H.Near(new Vector3(1, 2, 0), cube.transform.position);
		ClickGui(100, 30);
		Assert.Same(cube, controller.cubeCurrent);
	}

	[Fact]
	public void Space_blows_the_cube_up_and_the_remains_go_after_four_seconds()
	{
		cubeController controller = Controller();
		ClickGui(100, 30);
		controller.cubeCurrent.transform.eulerAngles = new Vector3(0, 0, 30);
		Host.keys.Add(KeyCode.Space);
		// Space replaces the cube with remains at its position and 30° rotation and frees the
		// button; the remains go between 3.9 and 4.1 s.
		Host.Step();
		Host.keys.Clear();
		Assert.True(controller.cubeCurrent == null);
		GameObject remains = GameObject.Find("Remains(Clone)");
		H.Near(new Vector3(1, 2, 0), remains.transform.position);
		H.Near(new Vector3(0, 0, 30), remains.transform.eulerAngles);
		ClickGui(100, 30);
		Assert.Equal("Cube(Clone)", controller.cubeCurrent.name);
		Host.Run(3.9f);
		Assert.True(remains != null);
		Host.Run(0.2f);
		Assert.True(remains == null);
	}
}
