/*
 * Switches on the one of three marker renderers that matches a count.
 */
using UnityEngine;

public class PanelButtonSelcetLevel : PanelButton
{
	public Transform[] elements;

	public void ShowPoints(int howMost)
	{
		for(int i = 0; i<3; ++i)
		{
			// howMost 2 shows elements[1] and hides the others; 0 or any value above 3 hides all
			// three.
			if(i == howMost-1)
			{
				elements[i].renderer.enabled = true;
			}else
			{
				elements[i].renderer.enabled = false;
			};
		};
	}
}
