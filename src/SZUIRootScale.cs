/*
 * Rescales the UIRoot so an 800x480 layout keeps its full width on screens taller than that ratio.
 */
using UnityEngine;
/*
 * 重置UIRoot保证宽
 */
[RequireComponent(typeof(UIRoot))]
public class SZUIRootScale : MonoBehaviour {
    void Start () {
		int standWidth = 800;
		int standHeight = 480;
		UIRoot root = GetComponent<UIRoot>();
        Debug.Log(root);
		if(root != null)
		{
			// At 1280x800, 0.625 exceeds 0.6, so manualHeight becomes 800/1280*800 = 500.
			if( Screen.height/(float)Screen.width > standHeight/(float)standWidth)
			{
				root.manualHeight = Mathf.RoundToInt(System.Convert.ToSingle(standWidth)/Screen.width*Screen.height);
			}else
			{
				root.manualHeight = standHeight;
			}
		}
	}
}
