/*
 * Plays level 2 and checks three effects: the touch stick on the shared axis values and the camera
 * rig, the legacy GUI scaled to the screen size, and an explosion's sound and debris. Each test
 * drives the scene through Play's text commands. It reads the results from MainGameInfo, from
 * scene objects found by name and from the captured console output.
 */
using System.Linq;
using GlobalInfo;
using UnityEngine;
using Xunit;

public class CameraGuiEffectTests : Play {

	[Fact]
	public void TheTouchStickTurnsTheRigAndTheCameraAndCamChangeSwitchesTheSight () {
		Open(2);
		// With TouchController's default radius of 100, the summed drag of 50 and 30 gives the
		// axes 50 / 100 = 0.5 and 30 / 100 = 0.3.
		Run("OnDrag 50 30", "wait 2");
		Assert.Equal(0.5f, MainGameInfo.axisValue);
		Assert.Equal(0.3f, MainGameInfo.vaxisValue);
		Assert.True(Find("CameraRig").transform.rotation.y > 0.001f);
		Assert.True(Find("Main Camera").transform.localRotation.x < -0.0001f);
		Assert.Equal(-11.6f, Find("CameraRig").transform.position.y, 1);

		// OnCamChange sets camFlag, and the rig is expected at a different height and depth
		// afterwards.
		Run("OnCamChange", "wait 2");
		Assert.True(MainGameInfo.camFlag);
		Assert.Equal(25.5f, Find("CameraRig").transform.position.y, 1);
		Assert.Equal(8f, Find("CameraRig").transform.position.z);
	}

	[Fact]
	public void TheStickClampsItsAxesAndRecentresOnRelease () {
		Open(2);
		// GetAxis clamps 150 / 100 = 1.5 and -400 / 100 = -4 into the range -1 to 1.
		Run("OnDrag 150 -400", "wait 0.02");
		Assert.Equal(1f, MainGameInfo.axisValue);
		Assert.Equal(-1f, MainGameInfo.vaxisValue);
		// GetAxis answers 0 for any axis name other than Horizontal and Vertical.
		Assert.Equal(0f, Find("touchController").GetComponent<TouchController>().GetAxis("Mouse X"));
		// A release resets the summed drag to zero, so both axes read 0 again.
		Run("OnPress false", "wait 0.02");
		Assert.Equal(0f, MainGameInfo.axisValue);
		Assert.Equal(0f, MainGameInfo.vaxisValue);
	}

	[Fact]
	public void TheLegacyGuiIsScaledFrom800x480ToTheScreen () {
		// Twice the 800 by 480 size set in Play's constructor, in each direction, so every scaled
		// value is doubled.
		Screen.width = 1600;
		Screen.height = 960;
		Open(2);
		Rect inset = Find("GUITexture").GetComponent<GUITexture>().pixelInset;
		Assert.Equal(new Rect(20f, 20f, 240f, 120f), inset);
		GUIText text = Find("GUIText").GetComponent<GUIText>();
		Assert.Equal(800f, text.pixelOffset.x);
		Assert.Equal(480f, text.pixelOffset.y);
		Assert.Equal(48, text.fontSize);
	}

	[Fact]
	public void AnExplosionPlaysASoundAndThrowsItsDebrisWhichIsRemovedAfterItsLifetime () {
		Open(2);
		Run("spawn Explosion", "wait 0.02");
		Assert.Contains("PlayClipAtPoint explosion", output.ToString());
		// Engine.roots holds only top-level objects, so the debris clones must sit at the root of
		// the scene to be counted.
		GameObject[] debris = Engine.roots.Where(g => g.name == "Debris(Clone)").ToArray();
		Assert.Equal(5, debris.Length);
		foreach (GameObject d in debris) {
			Vector3 p = d.transform.position, f = d.rigidbody.force;
			Assert.InRange(p.x, -1f, 0.9f);
			Assert.InRange(p.y, -1f, 1.9f);
			Assert.InRange(d.transform.localScale.x, 1f, 19f);
			Assert.InRange(f.x, -100f, 100f);
			Assert.NotEqual(Vector3.zero, f);
		}
		// The debris is still there after a further 1.9 seconds and gone 0.2 seconds later, which
		// places its removal inside that window.
		Run("wait 1.9");
		Assert.Equal(5, Engine.roots.Count(g => g.name == "Debris(Clone)"));
		Run("wait 0.2");
		Assert.Equal(0, Engine.roots.Count(g => g.name == "Debris(Clone)"));
	}
}
