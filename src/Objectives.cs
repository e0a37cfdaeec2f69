using UnityEngine;

/// <summary>
/// One objective title per level, starting at the level being played.
/// </summary>
public class Objectives : MonoBehaviour
{
    public string[] titles;

    private int current;

    private void Awake()
    {
        current = GameConstants.levelNo;
    }

    public string GetObjectiveTitle()
    {
        return titles[current];
    }

    public void NextLevel()
    {
        current++;
    }
}
