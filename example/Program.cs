// Plays the host: BepInEx starts the plug-in, then the game wakes its camera and its environments.
using System;
using System.Reflection;
using PellaZo.Valheim.RenderSettings;

// The plug-in must wake first: the camera and environments get its settings only when woken after
// it.
Awake(new Plugin());

GameCamera camera = new GameCamera();
Awake(camera);
// With no config.json this prints the defaults, field of view 65 and max distance 8.
Console.WriteLine($"Camera: field of view {camera.m_fov}, max distance {camera.m_maxDistance}");

EnvMan envMan = new EnvMan();
envMan.m_environments.Add(new EnvSetup { m_name = "Meadows", m_lightIntensityDay = 1.2f, m_lightIntensityNight = 0.4f });
envMan.m_environments.Add(new EnvSetup { m_name = "Swamp", m_lightIntensityDay = 0.8f, m_lightIntensityNight = 0.2f });
envMan.m_environments.Add(new EnvSetup { m_name = "Mistlands", m_lightIntensityDay = 0.6f, m_lightIntensityNight = 0.1f });
Awake(envMan);

// As Unity does, call the component's private Awake
static void Awake(object component)
{
    // GetMethod gives null when the type has no private instance Awake, so Invoke then throws.
    component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
}
