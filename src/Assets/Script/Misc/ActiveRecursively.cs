/*
 * Sets the active state of a GameObject and all its descendants. The instance method walks down
 * from its own transform, setting each parent before its children. The static helpers recurse into
 * children first, from the last index to the first, and set the target afterward. The Stone and
 * Mineral variants also call Init on any DRStone or DRMineral they find at any level.
 */
using UnityEngine;

public class ActiveRecursively : MonoBehaviour 
{
    public ActiveRecursively()
    {

    }

	public void ToggleActive( bool bActive )
	{
		ToggleActiveRecursively( transform, bActive );
	}

	
	void ToggleActiveRecursively( Transform trans, bool active )
	{
		trans.gameObject.SetActive( active );
		
		foreach(Transform e in trans) 
			ToggleActiveRecursively( e, active );
	}

    public static void SetActiveRecursivelyStone(GameObject target, bool bActive)
    {
        for (int i = target.transform.GetChildCount() - 1; 0 <= i; i--)
        {
            // Skips an index if the child count has dropped below it while later children were
            // being processed.
            if (i < target.transform.GetChildCount())
                SetActiveRecursivelyStone(target.transform.GetChild(i).gameObject, bActive);
        }

        target.SetActive(bActive);
        DRStone stone = target.GetComponent<DRStone>();

        if (stone != null)
        {
            stone.Init();
        }
    }

    public static void SetActiveRecursivelyMineral(GameObject target, bool bActive)
    {
        for (int i = target.transform.GetChildCount() - 1; 0 <= i; i--)
        {
            if (i < target.transform.GetChildCount())
                SetActiveRecursivelyMineral(target.transform.GetChild(i).gameObject, bActive);
        }

        target.SetActive(bActive);
        DRMineral mineral = target.GetComponent<DRMineral>();

        if (mineral != null)
        {
            mineral.Init();
        }
    }

	public static void SetActiveRecursively(GameObject target, bool bActive)
	{
		for( int i= target.transform.GetChildCount()-1; 0<=i; i-- )
		{
            if( i<target.transform.GetChildCount() )
			    SetActiveRecursively( target.transform.GetChild( i ).gameObject, bActive );
		}

		target.SetActive( bActive );
	}
}
