// Does Unity's part: fills the component from a JSON file, calls Start, then Update once.
using System.Text.Json;
using UnityEngine;

// System.Text.Json skips public fields unless IncludeFields is set.
var sky = JsonSerializer.Deserialize<SkyboxGradient> (System.IO.File.ReadAllText (args[0]), new JsonSerializerOptions { IncludeFields = true });
sky.Start ();
sky.Update ();
System.Console.WriteLine (RenderSettings.fogColor);
