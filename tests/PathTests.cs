// PathLineDrawer_Script: the patch path that CheckPoints_Main_Script walks by percent, measured along
// its spline; and the ball following it through the start's straight patch into the next one.
using System.IO;
using UnityEngine;
using Xunit;

public class PathTests
{
	[Fact]
	public void A_bent_path_is_measured_along_its_curve_and_its_points_are_even_by_distance()
	{
		var group = new GameObject("CheckPoints");
		// A quarter circle of radius 1000 with its checkpoints bunched towards the start.
		foreach (float a in new[] { 0f, 5f, 10f, 20f, 45f, 90f })
		{
			var cp = new GameObject("CP");
			cp.transform.parent = group.transform;
			cp.transform.localPosition = new Vector3(1000 * Mathf.Sin(a * Mathf.PI / 180), 0, 1000 - 1000 * Mathf.Cos(a * Mathf.PI / 180));
		}
		var path = Host.Attach<PathLineDrawer_Script>(group);
		path.Parameterize();

		Assert.InRange(path.Path_Length, 1000 * Mathf.PI / 2 * 0.99f, 1000 * Mathf.PI / 2 * 1.01f);
		var points = path.Parameterized_CPPositions;
		Assert.True((points[1] - Vector3.zero).magnitude < 0.01f);
		Assert.True((points[points.Length - 2] - new Vector3(1000, 0, 1000)).magnitude < 0.01f);
		float step = path.Path_Length / (points.Length - 3);
		for (int i = 2; i < points.Length - 1; i++)
			Assert.InRange((points[i] - points[i - 1]).magnitude, step * 0.97f, step * 1.01f);
		// Halfway along the path by percent is about the middle of the arc (45 degrees), though its
		// checkpoints bunch towards the start.
		var middle = CheckPoints_Main_Script.Interp(points, 0.5f);
		Assert.InRange(Mathf.Atan2(middle.x, 1000 - middle.z) * 180 / Mathf.PI, 43, 47);
		Object.Destroy(group);
	}

	[Fact]
	public void The_ball_follows_the_path_by_its_distance_and_carries_into_the_next_patch()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "path-tests.prefs");
		File.Delete(prefs);
		Host.Quiet = true;
		Game.Boot(prefs, RuntimePlatform.WindowsPlayer);
		Game_Controller_Script.Tut_Mode = false;
		Assert.True(Game.StartWorld(1));
		Missions_Script.Clear_Road = true;
		var ball = GameObject.Find("Ball").transform;

		Host.Run(2);
		Assert.True(Controller_Script.CurrentDistanceOnPath > 20);
		Assert.InRange(ball.position.x, Controller_Script.CurrentDistanceOnPath - 2, Controller_Script.CurrentDistanceOnPath + 2);

		Assert.True(Game.RunUntil(() => ball.position.x > 3100, 120));
		Assert.InRange(Controller_Script.CurrentDistanceOnPath, 100, 300);
		Assert.InRange(ball.position.x, 3000 + Controller_Script.CurrentDistanceOnPath - 2, 3000 + Controller_Script.CurrentDistanceOnPath + 2);
		Assert.Empty(Host.Errors);
	}
}
