// TEMP: stands in for GameMain (in the build with issue 5's LoginLogic) until main has it; delete then.
using UnityEngine;

public class GameMain : MonoBehaviour
{
    static GameMain s_MainGame;
    public static GameMain maingame { get { return s_MainGame; } }
}
