/// <summary>
/// The player's dance group state.
/// </summary>
public class MyDanceGroupData
{
    public static MyDanceGroupData s_MyDanceGroupData = new MyDanceGroupData();

    public bool HaveDoodleRedPoint = false;
}
