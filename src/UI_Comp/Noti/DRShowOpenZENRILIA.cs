/*
 * Button handler that forwards to the platform manager's OpenOhMyGot.
 */
using UnityEngine;

public class DRShowOpenZENRILIA : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void OpenOhMyGot()
    {
        DRPlatformMgr.instance.OpenOhMyGot();
    }
}
