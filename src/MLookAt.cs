/*
 * Turns this object to face a target set from code once per frame, after Update. Looking can be
 * switched off without clearing the target.
 */
using UnityEngine;

public class MLookAt : MonoBehaviour
{
    private bool mIsLooking = true;
    public bool Looking { set { mIsLooking = value; } }
    private Transform mLookTarget;
    public Transform LookTarget { set { mLookTarget = value; } }

    void LateUpdate()
    {
        if (mIsLooking && mLookTarget != null)
        { 
            transform.rotation = Quaternion.LookRotation(mLookTarget.position - transform.position);
        }
    }
}
