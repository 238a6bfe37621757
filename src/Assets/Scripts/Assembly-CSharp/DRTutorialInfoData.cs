/*
 * Holds only a private index field and an empty constructor.
 */
using UnityEngine;

public class DRTutorialInfoData {
    private int index;

    public DRTutorialInfoData()
    {
        
    }
}
