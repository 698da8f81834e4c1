/*
 * Drives SkyboxGradient through Start, Update and UpdateSkybox on a nine-pixel black-to-white
 * gradient, then checks RenderSettings, the skybox material's face textures and the PNG files read
 * back after Start.
 */
using BigGustave;
using UnityEngine;
using Xunit;

// One class: the tests share RenderSettings.
public class SkyboxGradientTests {
	// black to white: r is where the gradient is
	static SkyboxGradient Sky (float first = 0, float curve = 0) => new SkyboxGradient { SIZE = 9, colors = new[] {
		new ColorStop { stop = first }, new ColorStop { stop = 1, curve = curve, color = new Color { r = 1, g = 1, b = 1 } } } };

	[Fact]
	public void StartPaintsTheSkybox () {
		// Cleared first so the material read below must be one that Start assigned, not one
		// another test left in the shared static.
		RenderSettings.skybox = null;
		Sky ().Start ();
		Material mat = RenderSettings.skybox;
		Texture2D side = mat.GetTexture ("_FrontTex");
		Assert.Same (side, mat.GetTexture ("_RightTex"));
		Assert.Equal (0, mat.GetTexture ("_UpTex").GetPixel (4, 4).r, .01f);
		Assert.Equal (1, mat.GetTexture ("_DownTex").GetPixel (4, 4).r, .01f);
		Assert.Equal (.25f, side.GetPixel (4, 8).r, .02f);
		Assert.Equal (.5f, side.GetPixel (0, 4).r, .01f);
	}

	[Fact]
	public void FogFollowsTheHorizon () {
		var sky = Sky ();
		sky.updateFog = true;
		sky.Start ();
		// Reset after Start so the 0.5 asserted next can only have come from Update.
		RenderSettings.fogColor = new Color ();
		sky.Update ();
		Assert.Equal (.5f, RenderSettings.fogColor.r);
	}

	[Fact]
	public void StartSavesTheFaces () {
		var sky = Sky ();
		sky.saveSkybox = true;
		sky.Start ();
		// Files are opened by bare name, so from the working directory. In side.png, row 0 is
		// texture row 8, and 0.26 encodes as (byte)(0.26 × 255 + .5) = (byte)66.8 = 66.
		foreach (var face in new[] { "top", "bottom", "side" }) Assert.Equal (9, Png.Open (face + ".png").Height);
		// the first row is the top, 0.26
		Assert.Equal (66, Png.Open ("side.png").GetPixel (4, 0).R);
	}

	[Fact]
	public void UpdateSkyboxRepaints () {
		var sky = Sky ();
		sky.Start ();
		sky.colors[0].color.g = 1;
		sky.UpdateSkybox ();
		Assert.Equal (1, RenderSettings.skybox.GetTexture ("_UpTex").GetPixel (4, 4).g);
		Assert.Equal (1, RenderSettings.fogColor.g);
	}

	// the fog colour is the gradient at 0.5
	[Theory]
	[InlineData (.6f, 1, 0)]	// below the first stop: the first colour
	[InlineData (0, 0, .5f)]
	[InlineData (0, 1, .02f)]
	[InlineData (0, -1, .94f)]
	public void GradientBlendsWithTheCurve (float first, float curve, float way) {
		Sky (first, curve).Start ();
		Assert.Equal (way, RenderSettings.fogColor.r, .01f);
		Assert.Equal (1, RenderSettings.fogColor.a);
	}
}
