/*
 * In Awake, scales the pixel insets of every GUITexture tagged "GUI" from an 800 by 480 layout to
 * the real screen size. The two scale factors are kept in static fields. For example, on a 1600 by
 * 960 screen an inset at (10, 20) moves to (20, 40).
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour {
	public static float xScale;
	public static float yScale;
	
	
	void Awake () {
		xScale = (float)Screen.width/800;
		yScale = (float)Screen.height/480;
		
		GameObject[] listobjs = GameObject.FindGameObjectsWithTag("GUI"); 
			foreach (GameObject guiObj in listobjs) 
			{ 
				GUITexture guiTexture = guiObj.GetComponent<GUITexture>(); 
				if(guiTexture) 
				{ 
					AdjustGuiTexture(guiTexture);
				} 
	 	} 
		
	}
	
	
	void Update () {
		
	}
	
	void AdjustGuiTexture(GUITexture guiTexture){
		Rect rect = guiTexture.pixelInset;
		
		// Square insets, and those whose name starts with "Arm", also scale their height by xScale
		// so they keep their shape. On a 1600 by 720 screen a 50 by 50 inset becomes 100 by 100,
		// not 100 by 75.
		bool isSpecial = guiTexture.name.StartsWith("Arm");
		
		//special
		if(rect.width == rect.height || isSpecial){
			rect.height *= 	xScale;
		}else{
			rect.height *= 	yScale;
		}
		
		rect.x *= xScale;
		rect.y *= yScale;
		rect.width *= xScale;
		
		// Very small scale factors could shrink an inset below one pixel, so width and height are
		// raised to at least 1.
		if(rect.width < 1)
			rect.width = 1;
		if(rect.height < 1)
			rect.height = 1;		
		
		guiTexture.pixelInset = rect;
	}
}
