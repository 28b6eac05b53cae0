using UnityEngine;

/// <summary>
/// The date's task tab, shown once a suit is chosen; the tasks and greetings are the date's own job.
/// </summary>
public class CoupleTaskView : MonoBehaviour
{
    public void RefreshView()
    {
    }
}
