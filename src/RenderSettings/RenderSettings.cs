/*
 * Loads four camera and lighting values from a JSON file beside the mod's assembly, or writes
 * defaults there on first run, and then applies them through Harmony postfixes. Plugin.Awake must
 * fill the static Settings before PatchAll runs, because both postfixes read it when the game's
 * GameCamera and EnvMan objects awake. The camera patch overwrites max distance and field of view,
 * while the environment patch multiplies every environment's day and night light intensity.
 */
using BepInEx;
using HarmonyLib;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;
using UnityEngine;
using PellaZo.Valheim.Common;

namespace PellaZo.Valheim.RenderSettings
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Config
    {
        [JsonProperty]
        public float CameraFieldOfView { get; set; }
        
        [JsonProperty]
        public float CameraMaxDistance { get; set; }
        
        [JsonProperty]
        public float EnvironmentDayBrightness { get; set; }

        [JsonProperty]
        public float EnvironmentNightBrightess { get; set; }

        /// <summary>
        /// These defaults serve the first-time file and any failed load. A loaded file missing a
        /// key keeps that key's default, because Json.NET constructs the object first and then sets
        /// only the properties present in the JSON.
        /// </summary>
        public Config()
        {
            CameraFieldOfView = 65f;
            CameraMaxDistance = 8f;
            EnvironmentDayBrightness = 1f;
            EnvironmentNightBrightess = 1f;
        }
    }

    // Set GameCamera configuration values after Awake
    [HarmonyPatch(typeof(GameCamera), "Awake")]
    class GameCamera_Awake_Patch
    {
        static void Postfix(GameCamera __instance)
        {
            __instance.m_maxDistance = Plugin.Settings.CameraMaxDistance;
            __instance.m_fov = Plugin.Settings.CameraFieldOfView;
        }
    }

    // Set day and night intensity for all environments
    [HarmonyPatch(typeof(EnvMan), "Awake")]
    class EnvMan_Awake_Patch
    {
        static void Postfix(EnvMan __instance)
        {
            for (int i = 0; i < __instance.m_environments.Count; i++)
            {
                EnvSetup env = __instance.m_environments[i];
                
                float previousDayBrightness = env.m_lightIntensityDay;
                float previousNightBrightness = env.m_lightIntensityNight;

                // The settings act as multipliers, not absolute values. A day intensity of 1.2
                // with a setting of 0.5 becomes 0.6, and a setting of 1 leaves it unchanged.
                env.m_lightIntensityDay *= Plugin.Settings.EnvironmentDayBrightness;
                env.m_lightIntensityNight *= Plugin.Settings.EnvironmentNightBrightess;
            
                Debug.Log(string.Format("RenderSettings: Setting biome {0} day light to {1}. (Was {2})", env.m_name, env.m_lightIntensityDay, previousDayBrightness));
                Debug.Log(string.Format("RenderSettings: Setting biome {0} night light to {1}. (Was {2})", env.m_name, env.m_lightIntensityNight, previousNightBrightness));
            }
        }
    }

    [BepInPlugin("example.mods.valheim.rendersettings", "Render Settings", "1.0.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static Config Settings { get; private set; }

        void Awake()
        {
            Debug.Log("RenderSettings: Initializing...");

            try
            {
                string configPath = Path.Combine(ModUtils.AssemblyDirectory, "config.json");

                if (File.Exists(configPath))
                {
                    Debug.Log("RenderSettings: Loading config file...");
                    // A file whose whole content is the JSON literal null deserializes to null,
                    // which the check below catches. Malformed JSON throws into the catch.
                    Settings = JsonConvert.DeserializeObject<Config>(File.ReadAllText(configPath));
                }
                else
                {
                    Debug.Log("RenderSettings: Generating a first-time config file.");
                    Settings = new Config();
                    
                    string output = JsonConvert.SerializeObject(Settings, Newtonsoft.Json.Formatting.Indented);
                    File.WriteAllText(configPath, output);
                }
            }
            catch (System.Exception e)
            {
                // After a failure, Settings is still null, or it already holds defaults if only
                // writing the new file failed.
                Debug.Log("RenderSettings: Failed to load config file. Using default values.");
                Debug.Log(e.ToString());
            }

            // for safety, ensure settings were set
            if (Settings == null)
            {
                Settings = new Config();
            }

            // Patching comes last so Settings is non-null whenever a postfix runs. PatchAll
            // applies every HarmonyPatch class in this assembly.
            new Harmony("example.mods.valheim.rendersettings").PatchAll(Assembly.GetExecutingAssembly());
            Debug.Log("RenderSettings: Patch Successful.");
        }

        void OnDestroy()
        {
        }
    }
}
