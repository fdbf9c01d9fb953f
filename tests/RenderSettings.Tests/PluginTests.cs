/*
 * xUnit tests check that values from config.json reach the game's camera and environments once the
 * plug-in has woken. Each test starts by clearing the static Plugin.Settings and deleting the
 * file, then calls the plug-in's private Awake. Only after that does it wake the stub game objects
 * and read back their fields.
 */
using System;
using System.IO;
using System.Reflection;
using HarmonyLib;
using Newtonsoft.Json;
using Xunit;

namespace PellaZo.Valheim.RenderSettings.Tests
{
    // The tests share Plugin.Settings and the config.json beside the plug-in's DLL, so they run one at a time
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// The plug-in reads and writes its config beside its own assembly, so the tests look there
        /// too.
        /// </summary>
        static readonly string ConfigPath = Path.Combine(Path.GetDirectoryName(typeof(Plugin).Assembly.Location), "config.json");

        public PluginTests()
        {
            // Clears the settings a previous test left behind, so this plug-in has to load them
            // again.
            typeof(Plugin).GetProperty("Settings").SetValue(null, null);
            File.Delete(ConfigPath);
        }

        public void Dispose()
        {
            // Removes the Harmony patches made under this id, so they don't pile up across tests.
            new Harmony("example.mods.valheim.rendersettings").UnpatchAll("example.mods.valheim.rendersettings");
        }

        // As Unity does, call the component's private Awake
        static T Awake<T>(T component)
        {
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
            return component;
        }

        [Fact]
        public void WithoutConfigDefaultsAreWrittenAndReachTheCamera()
        {
            Awake(new Plugin());

            Config written = JsonConvert.DeserializeObject<Config>(File.ReadAllText(ConfigPath));
            Assert.Equal((65f, 8f, 1f, 1f), (written.CameraFieldOfView, written.CameraMaxDistance, written.EnvironmentDayBrightness, written.EnvironmentNightBrightess));
            GameCamera camera = Awake(new GameCamera());
            Assert.Equal((65f, 8f), (camera.m_fov, camera.m_maxDistance));
        }

        [Fact]
        public void ConfigValuesReachTheCameraAndScaleEveryEnvironment()
        {
            File.WriteAllText(ConfigPath, "{ \"CameraFieldOfView\": 80, \"CameraMaxDistance\": 12, \"EnvironmentDayBrightness\": 1.5, \"EnvironmentNightBrightess\": 2 }");
            Awake(new Plugin());

            GameCamera camera = Awake(new GameCamera());
            Assert.Equal((80f, 12f), (camera.m_fov, camera.m_maxDistance));
            EnvMan envMan = new EnvMan();
            EnvSetup meadows = new EnvSetup { m_name = "Meadows", m_lightIntensityDay = 1f, m_lightIntensityNight = 0.5f };
            EnvSetup swamp = new EnvSetup { m_name = "Swamp", m_lightIntensityDay = 0.8f, m_lightIntensityNight = 0.25f };
            envMan.m_environments.AddRange(new[] { meadows, swamp });
            Awake(envMan);
            // The stored values are multiplied by the config factors: meadows 1×1.5=1.5 and
            // 0.5×2=1, swamp 0.8×1.5=1.2 and 0.25×2=0.5.
            Assert.Equal((1.5f, 1f, 1.2f, 0.5f), (meadows.m_lightIntensityDay, meadows.m_lightIntensityNight, swamp.m_lightIntensityDay, swamp.m_lightIntensityNight));
        }

        [Fact]
        public void MalformedConfigLeavesTheDefaults()
        {
            // Truncated JSON that cannot be parsed.
            File.WriteAllText(ConfigPath, "{ \"CameraFieldOfView\": ");
            Awake(new Plugin());

            GameCamera camera = Awake(new GameCamera());
            Assert.Equal((65f, 8f), (camera.m_fov, camera.m_maxDistance));
        }
    }
}
