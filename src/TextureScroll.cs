using UnityEngine;

public class TextureScroll : MonoBehaviour {

	public float xSpeed;
	public float ySpeed = 0.1f;
	
	// Update is called once per frame
	void Update () {
		// Swings back and forth rather than scrolling steadily.
		float sin = Mathf.Sin(Time.time*ySpeed);
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(xSpeed*sin,-ySpeed*sin));
	}
	
}
