/*
 * Paints a vertical color gradient into three square textures and binds them to the scene skybox
 * material, reusing one side texture for all four walls. Each pixel's color comes from the color
 * stops, sampled at its angle from straight up (0) to straight down (1). Start must run first to
 * size and create the textures; it also sets fog to the horizon color (the 0.5 sample) and can
 * save PNGs.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class ColorStop
{
	[Range (-1, 1)]
	public float curve;
	[Range (0, 1)]
	public float stop;
	public Color color;
}

[System.Serializable]
public class SkyboxGradient : MonoBehaviour {
	public int SIZE = 128;
	public ColorStop[] colors;
	public bool setFog = true;
	public bool updateFog = false;
	public bool saveSkybox = false;
	private float CENTER;
	private Texture2D top;
	private Texture2D bottom;
	private Texture2D side;
	private Color currentFogColor;
	private Color horizon;
	
	public virtual void Start () 
	{
		// Pixel index of the texture's middle, e.g. SIZE 128 gives 63.5.
		CENTER = (SIZE - 1) / 2.0f;
		for (int i = 0; i < colors.Length; i++) colors[i].color.a = 1;
		top = new Texture2D (SIZE, SIZE);
		bottom = new Texture2D (SIZE, SIZE);
		side = new Texture2D (SIZE, SIZE);
		side.wrapMode = TextureWrapMode.Clamp;
		top.wrapMode = TextureWrapMode.Clamp;
		bottom.wrapMode = TextureWrapMode.Clamp;
		if (RenderSettings.skybox == null) RenderSettings.skybox = new Material (Shader.Find ("RenderFX/Skybox"));
		Material mat = RenderSettings.skybox;
		mat.SetTexture ("_UpTex", top);
		mat.SetTexture ("_DownTex", bottom);
		mat.SetTexture ("_FrontTex", side);
		mat.SetTexture ("_BackTex", side);
		mat.SetTexture ("_LeftTex", side);
		mat.SetTexture ("_RightTex", side);
		UpdateSkybox ();
		if (saveSkybox) {
			makePNG ("side", side);
			makePNG ("bottom", bottom);
			makePNG ("top", top);
		}
		currentFogColor = horizon;
	}
	
	public virtual void Update () {
		if (setFog && updateFog) RenderSettings.fogColor = horizon;
	}

	/// <summary>
	/// Eases val by exp = e^-curve; curve 0 gives exp 1 and returns val unchanged (0.5 stays 0.5).
	/// </summary>
	float WeightedCurve(float val, float curve) {
		float exp = Mathf.Exp (-curve);
		return Mathf.Pow (1 - Mathf.Pow (1 - val, exp), 1 / exp);
	}
	
	/// <summary>
	/// Needs a non-empty colors array sorted by ascending stop; e.g. stops 0.2 and 0.6 map val 0.4
	/// to 0.5 before easing.
	/// </summary>
	Color MultiColorLerp(float val) {
		if (val < colors[0].stop) return colors[0].color;
		for (var i=1; i<colors.Length; i++) {
			if (colors[i].stop >= val) {
				val = (val - colors[i-1].stop) / (colors[i].stop - colors[i-1].stop);
				return Color.Lerp(colors[i-1].color, colors[i].color, WeightedCurve(val, colors[i].curve));
			}
		}
		return colors[colors.Length-1].color; 
	}

	public virtual void UpdateSkybox() 
	{
		horizon = MultiColorLerp (.5f);
		float dx, dy, dxSqr, hypotenuse, angle;
		// Distance from cube center to a face plane, so hypotenuse is the distance to the pixel.
		float top = CENTER + .25f;
		float topSqr = top * top;
		Color color;
		// Only the left half is computed; each color is mirrored to column x2.
		for (int x = 0; x <= CENTER; x++) {
			dx = x - CENTER;
			dxSqr = dx * dx;
			int x2 = SIZE - x - 1;
			for (int z = 0; z < SIZE; z++) {
				dy = z - CENTER;
				hypotenuse = Mathf.Sqrt (dxSqr + topSqr + dy * dy);
				angle = Mathf.Acos (dy / hypotenuse);
				color = MultiColorLerp (angle / Mathf.PI);
				side.SetPixel (x, z, color);
				side.SetPixel (x2, z, color);
				
				angle = Mathf.Acos (top / hypotenuse);
				color = MultiColorLerp (angle / Mathf.PI);
				this.top.SetPixel (x, z, color);
				this.top.SetPixel (x2, z, color);
				
				// The bottom face mirrors the top's angle toward the downward end.
				color = MultiColorLerp (1 - angle / Mathf.PI);
				bottom.SetPixel (x, z, color);
				bottom.SetPixel (x2, z, color);
			}
		}
		side.Apply();
		this.top.Apply();
		bottom.Apply();
		if (setFog) RenderSettings.fogColor = horizon;
	}
	
	public virtual void makePNG(string name, Texture2D tex) {
		byte[] _bytes = tex.EncodeToPNG();
		// Saves one folder above the data path.
		FileStream file = new FileStream(Application.dataPath + "/../" + name + ".png", FileMode.OpenOrCreate);
		file.Write(_bytes, 0, _bytes.Length);
		file.Close();
	}
}
