using UnityEngine;

/// <summary>
/// On a test-mode button: the world, level and controls that GameManager.TestModePlayLevel plays.
/// </summary>
public class TestLevelsData : MonoBehaviour
{
    public GameManager.World world;
    public int levelNum;
    public PlayerManager.CurrentControls controls;
}
