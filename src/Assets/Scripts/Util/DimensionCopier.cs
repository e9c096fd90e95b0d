/*
 * Every frame copies the chosen local scale axis onto the other so X and Y match. With
 * MaintainXScale, a scale of 2,1,1 becomes 2,2,1. Z is never changed.
 */
using UnityEngine;

public class DimensionCopier : MonoBehaviour 
{
	public enum MaintainDimension {MaintainXScale, MaintainYScale};
	
	public MaintainDimension dimensionToMaintain = MaintainDimension.MaintainYScale;
	
	void Update () 
	{
		switch (dimensionToMaintain)
		{
		case MaintainDimension.MaintainXScale:
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.z);
			break;
		case MaintainDimension.MaintainYScale:
			transform.localScale = new Vector3(transform.localScale.y, transform.localScale.y, transform.localScale.z);
			break;
		}
	}
}
