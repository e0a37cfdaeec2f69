/*
 * Turns a sprite object into a tap button that does its own hit testing each frame by raycasting
 * from a camera to its collider. A press on the collider marks it selected, swaps to texture2 and
 * tweens the scale down by offsetX and offsetY. Releasing restores the scale and texture, and
 * fires TouchDown_Click_Event only if the release ray hits the same collider. Android reads every
 * touch, while other platforms read the left mouse button. Start adapts scale and position to the
 * screen before storing the rest scale that all tweens return to.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour
{
	public Sprite texture1;
	public Sprite texture2;
	
	public float offsetX=.5f;
	public float offsetY=.5f;
	/// <summary>
	/// Set through SetActive; while it is false, Update ignores all input but the GameObject stays
	/// visible.
	/// </summary>
	private bool isActive = true;
	
	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	public int DefaultScreenHeight=640;
	public int DefaultScreenWidth=960;
	
	private bool isTouchDown;
	public bool hasTexture;
	/// <summary>
	/// Disabled skips the press and release visuals, but a release over the button still fires the
	/// click event.
	/// </summary>
	private bool disabled;
	
	private SpriteRenderer render;
	public Camera cam;
	
	private Transform selected;
	private Vector3 oldPosition;
	private Vector3 oldScale;
	
	public event System.Action<GameObject> TouchDown_Click_Event;
	
	public float px;
	public float py;
	public int Tagging;
	
	public bool maintainAspectRation;

	void Start ()
	{
		
		// If no camera is assigned, the object tagged HUDCamera is used for every raycast.
		if (cam == null) 
			cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();
		
		if (MultiresScale && MultiresPosition)
			makeMultiresolution (true, true);
		else if (MultiresPosition)
			makeMultiresolution (false, true);
		else if (MultiresScale)
			makeMultiresolution (true, false);
		
		// Captured after the resolution adjustment, so tweens return to the adapted scale rather
		// than the inspector scale.
		px = transform.localScale.x;
		py = transform.localScale.y;
		
		// Saved for Reset, which snaps the transform back to these values.
		oldPosition = transform.position;
		oldScale = transform.localScale;
		
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer> ().GetComponent<Renderer> ();
		
	}
	
	public void Reset ()
	{
		transform.position = oldPosition;
		transform.localScale = oldScale;
	}
	
	
	public void SetActive (bool s)
	{
		isActive = s;
	}

	public bool GetActive ()
	{
		return isActive;
	}
	
	public void SetDisable (bool s)
	{
		disabled = s;
	}
	
	public bool isDisabled ()
	{
		return disabled;
	}
	
	public void Normal ()
	{
		if (hasTexture)
			render.sprite = texture1;
	}
	
	public void Selected ()
	{
		if (hasTexture)
			render.sprite = texture2;
	}


	void Update ()
	{

		if (isActive) {

			
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit rch;
			
			Vector2 pos = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			if (Application.platform == RuntimePlatform.Android) {
			for (int i=0; i<Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				ray = cam.ScreenPointToRay (touch.position);
				
				if (touch.phase == TouchPhase.Began) {
					// Raycasts reach at most 100 units, and a hit on any other collider leaves
					// this button unselected.
					if (Physics.Raycast (ray,out rch,100)) {
						if (rch.collider.transform == transform) {
							selected = transform;
							isTouchDown = true;
							if (!disabled) {
								if (hasTexture)
									render.sprite = texture2;
								
								iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
				}
				
				if (touch.phase == TouchPhase.Moved && selected != null && !disabled) {
						
						if (Physics.Raycast (ray, out rch,100)) {
							if (selected == rch.collider.transform) {
								if (isTouchDown) {
									if (hasTexture)
										render.sprite = texture2;
									
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));	
								} else {
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
								}
							}
						}
						
				} else if (touch.phase == TouchPhase.Ended && selected != null) {
							if (isTouchDown) {
								isTouchDown = false;
								if (!disabled) {
									iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
									
									if (hasTexture)
										render.sprite = texture1;
								}
							}
						
						// Releasing over a different collider or empty space cancels the click.
						// selected is cleared either way, so the next press starts fresh.
						if (Physics.Raycast (ray, out rch,100)) {
							if (TouchDown_Click_Event != null) {
								if (selected == rch.collider.transform) {
									TouchDown_Click_Event (this.transform.gameObject);
								}
							}
						}
						selected = null;
				}
			}
			} else {
			if (Input.GetMouseButtonDown (0)) {
				if (Physics.Raycast (ray,out rch,100)) {
					if (rch.collider.transform == transform) {
						selected = transform;
						isTouchDown = true;
						if (!disabled) {
							if (hasTexture)
								render.sprite = texture2;
							
							iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
				}
			}
			
			// GetMouseButton is also true on the press frame, so this held branch runs right after
			// a press as well.
			if (Input.GetMouseButton (0) && selected != null && !disabled) {
					if (Physics.Raycast (ray, out rch,100)) {
						
						if (selected == rch.collider.transform) {
							if (isTouchDown) {
								if (hasTexture)
									render.sprite = texture2;
								
								iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));	
							} else {
								iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
			} else if (Input.GetMouseButtonUp (0) && selected != null) {
						if (isTouchDown) {
							isTouchDown = false;
							if (!disabled) {
								iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", .4f, "easetype", iTween.EaseType.easeOutElastic));
								
								if (hasTexture)
									render.sprite = texture1;
							}
						
					}
				
					if (Physics.Raycast (ray, out rch,100)) {
						if (TouchDown_Click_Event != null)
						if (selected == rch.collider.transform) {
							TouchDown_Click_Event (this.transform.gameObject);

						}
					}
					
					selected = null;
			}
			}
			

		}
	}
	
	/// <summary>
	/// Builds a screen-space rectangle centered on the button, with y flipped against Screen.height
	/// to a top-left origin and sized from the sprite through Utils.getX and getY.
	/// </summary>
	Rect createRect ()
	{
		// Create Pseudo Rect.
		Rect pseudoRect = new Rect (cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2f,
		                            Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2f,
		                            Utils.getX (render.sprite.textureRect.width), Utils.getY (render.sprite.textureRect.height));
		
		return pseudoRect;
	}

	public void makeMultiresolution (bool MultiresScale, bool MultiresPosition)
	{
		float tagetWidth = Screen.width;
		float tagetHeight = Screen.height;
		
		float oldScaleX = transform.localScale.x;
		float oldScaleY = transform.localScale.y;
		
		// The factor is (DefaultScreenHeight × width) / (DefaultScreenWidth × height). At 960×640
		// it is 1, and at 1280×720 it is 819200/691200 ≈ 1.185, so wider screens stretch the x
		// scale.
		float newScaleX = ((oldScaleX * DefaultScreenHeight * tagetWidth) / (DefaultScreenWidth * tagetHeight));	
		
		float newScaleY = ((oldScaleY * DefaultScreenHeight * tagetWidth) / (DefaultScreenWidth * tagetHeight));
		
		if (MultiresScale) {
			// Without maintainAspectRation only x is scaled; with it, both axes get the same
			// factor.
			if (!maintainAspectRation)
				transform.localScale = new Vector3 (newScaleX, transform.localScale.y, transform.localScale.z);
			else 
				transform.localScale = new Vector3 (newScaleX, newScaleY, transform.localScale.z);
		}
		
		if (MultiresPosition) {
			// Only the x position is scaled by the same factor, which moves buttons outward on
			// wider screens while y stays put.
			float newX = (transform.localPosition.x * DefaultScreenHeight * tagetWidth) / (DefaultScreenWidth * tagetHeight);
			transform.localPosition = new Vector3 (newX, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
