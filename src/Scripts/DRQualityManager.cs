/*
 * Camera component that turns off GUI layout in Awake and calls AutoDetectQuality at Start when
 * autoChoseQualityOnStart is set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class DRQualityManager : MonoBehaviour {
    public bool autoChoseQualityOnStart = true;

    void Awake(){
        useGUILayout = false;
    }

    void Start () {
        if (autoChoseQualityOnStart) 
            AutoDetectQuality();                                         
    }

    void AutoDetectQuality () {
    }
}
