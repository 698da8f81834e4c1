// Stand-in for the Unity engine: only what SkyboxGradient, its tests and example use.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine;

public class MonoBehaviour { }

public class RangeAttribute : Attribute {
	/// <summary>
	/// min and max are dropped in this stub, unlike Unity's RangeAttribute, which keeps them in its
	/// min and max fields.
	/// </summary>
	public RangeAttribute (float min, float max) { }
}

public struct Color {
	public float r, g, b, a;

	public static Color Lerp (Color a, Color b, float t) {
		t = Math.Clamp (t, 0, 1);
		return new Color { r = a.r + (b.r - a.r) * t, g = a.g + (b.g - a.g) * t, b = a.b + (b.b - a.b) * t, a = a.a + (b.a - a.a) * t };
	}

	public override string ToString () => FormattableString.Invariant ($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public static class Mathf {
	public const float PI = MathF.PI;
	public static float Exp (float f) => MathF.Exp (f);
	public static float Pow (float f, float p) => MathF.Pow (f, p);
	public static float Sqrt (float f) => MathF.Sqrt (f);
	public static float Acos (float f) => MathF.Acos (f);
}

public enum TextureWrapMode { Clamp }

public class Texture2D {
	public TextureWrapMode wrapMode;
	Color[,] pixels;

	public Texture2D (int width, int height) { pixels = new Color[width, height]; }
	public void SetPixel (int x, int y, Color color) { pixels[x, y] = color; }
	public Color GetPixel (int x, int y) => pixels[x, y];
	// Unity uploads to the GPU here
	public void Apply () { }

	// y = 0 is the texture's bottom row and the PNG's last
	public byte[] EncodeToPNG () {
		int width = pixels.GetLength (0), height = pixels.GetLength (1);
		var png = PngBuilder.Create (width, height, true);
		for (int x = 0; x < width; x++)
			for (int y = 0; y < height; y++) {
				Color c = pixels[x, height - 1 - y];
				png.SetPixel (new Pixel ((byte) (c.r * 255 + .5f), (byte) (c.g * 255 + .5f), (byte) (c.b * 255 + .5f), (byte) (c.a * 255 + .5f), false), x, y);
			}
		return png.Save ();
	}
}

public class Shader {
	/// <summary>
	/// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader it
	/// cannot find.
	/// </summary>
	public static Shader Find (string name) => new Shader ();
}

public class Material {
	Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D> ();

	public Material (Shader shader) { }
	public void SetTexture (string name, Texture2D texture) { textures[name] = texture; }
	public Texture2D GetTexture (string name) => textures[name];
}

public static class RenderSettings {
	public static Material skybox;
	public static Color fogColor;
}

public static class Application {
	public static string dataPath = Path.GetFullPath ("Assets");
}
