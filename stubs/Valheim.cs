// Stand-in for Valheim's own classes: only the members RenderSettings uses, no game logic.
using System.Collections.Generic;
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public float m_fov;
    public float m_maxDistance;

    /// <summary>
    /// This is empty here, unlike Valheim, whose Awake does game setup.
    /// </summary>
    private void Awake()
    {
    }
}

public class EnvMan : MonoBehaviour
{
    public List<EnvSetup> m_environments = new List<EnvSetup>();

    private void Awake()
    {
    }
}

public class EnvSetup
{
    public string m_name;
    public float m_lightIntensityDay;
    public float m_lightIntensityNight;
}
