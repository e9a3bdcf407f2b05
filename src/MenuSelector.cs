/*
 * Drives a joystick-style menu cursor over a list of MenuSelectorPoint entries. ChangePoint moves
 * the left and right pointer objects to the chosen point, shows their arrows by moving them from
 * ignoreLayer to activeLayer, and sends Unhighlight and Highlight to the old and new points. A
 * static list of live selectors acts as a stack: each new one pauses the others in Awake, and a
 * disabled one resumes the newest remaining one. The first active point is picked 0.2 s of real
 * time after Start, and Update then turns changes in direction into directionChange and shoulder
 * events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuSelector : MonoBehaviour {
	
	public delegate void ChangeShoulderDirection(DirectionChange direction);
	
	public delegate void SelectMenuItem(string itemId);

	public event SelectMenuItem onSelectMenuItem;
	
	public event ChangeShoulderDirection onChangeShoulderDirection;
	
	protected DirectionChange shoulderDirectionChange = DirectionChange.NONE;
	
	protected MenuSelectorPoint currentPoint;
	public List<MenuSelectorPoint> points = new List<MenuSelectorPoint>();
	
	/// <summary>
	/// Each pair holds the current stick value and, in the new field, the last value seen;
	/// UpdateDirection acts only when the two differ.
	/// </summary>
	protected Vector2 direction = Vector2.zero;
	protected Vector2 newDirection = Vector2.zero;
	
	protected Vector2 shoulderDirection = Vector2.zero;
	protected Vector2 newShoulderDirection = Vector2.zero;

	protected Queue<MenuSelectorPoint> pointHistory = new Queue<MenuSelectorPoint>();

	public GameObject leftPointer;
	public GameObject leftPointerArrow;
	public GameObject rightPointer;
	public GameObject rightPointerArrow;
	
	protected int activeLayer = 12;
	protected float tweenDist = 0.8f;
	private int ignoreLayer = 17;
	
	protected DirectionChange directionChange;
	
	[HideInInspector]
	public bool isEnabled = false;
	
	protected float startTime;
	
	protected bool hasDoneDelayedStart = false;
	
	/// <summary>
	/// Shared by all selectors in order of Awake, so the last entry is the newest menu.
	/// </summary>
	private static List<MenuSelector> currentMenus = new List<MenuSelector>();

	protected virtual void Awake() {
		Debug.Log("MenuSelector[" + gameObject.name + "].Awake");
		Input.ResetInputAxes();
		string[] joystickNames = Input.GetJoystickNames();
		// The stored count gates Resume and ChangePoint, which do nothing when no joystick names
		// are reported.
		joystickLen = joystickNames.Length;
		Debug.Log("---joystickNames.Length:" + joystickNames.Length);
		if(joystickNames.Length >= 0) {
			isEnabled = true;
		}
	
		if(leftPointerArrow != null) {
			leftPointerArrow.layer = ignoreLayer;
		}
		
		if(rightPointerArrow != null) {
			rightPointerArrow.layer = ignoreLayer;
		}
		
		// Pauses every earlier menu and hides its arrows before this one joins the list.
		foreach(MenuSelector menu in currentMenus) {
			menu.Pause();
		}
		
		currentMenus.Add(this);
	}
	
	private void OnDisable() {
		
		foreach(MenuSelector menu in currentMenus) {
			if(menu == this) {
				// The break leaves the loop right after removing, before the enumerator can see
				// the changed list and throw.
				currentMenus.Remove(menu);
				break;
			}
		}
		
		// A selector whose name contains "Gamenet" resumes nothing when it closes, and such
		// selectors are also passed over below.
		if(name.Contains("Gamenet")) {
			return;
		}
		
		
		// Down to index 0, so the bottom menu is resumed too.
		for(int i=currentMenus.Count-1; i>=0; --i) {
			if(!currentMenus[i].name.Contains("Gamenet")) {
				currentMenus[i].Resume();
				break;
			}
		}
	}
	
	public void Pause() {
		Pause(true);
	}

	/// <summary>
	/// Pass false to stop input while leaving the arrows on their current layers.
	/// </summary>
	public void Pause(bool isHide) {
		isEnabled = false;
		if(leftPointerArrow != null && isHide) {
			leftPointerArrow.layer = ignoreLayer;
		}
		
		if(rightPointerArrow != null && isHide) {
			rightPointerArrow.layer = ignoreLayer;
		}
	}
	
	public void Resume() {
		if(joystickLen > 0) {
			isEnabled = true;
			// With no current point yet, this takes the first point that reports IsActive.
			if(currentPoint == null && points.Count > 0) {
				for(int i=0; i<points.Count; ++i) {
					if(points[i].IsActive()) {
						ChangePoint(points[i]);
						break;
					}
				}
			}
	
			if(currentPoint == null) {
				return;
			}
					
			if(leftPointerArrow != null) {
				// Only the arrows that the point's type calls for are shown; the other arrow is
				// left as it was.
				if(currentPoint.type == MenuSelectorPointType.LEFT || currentPoint.type == MenuSelectorPointType.BOTH) {
					leftPointerArrow.layer = activeLayer;
				}
			}
			
			if(rightPointerArrow != null) {
				if(currentPoint.type == MenuSelectorPointType.RIGHT || currentPoint.type == MenuSelectorPointType.BOTH) {
					rightPointerArrow.layer = activeLayer;
				}
			}
		}
	}

	void Start() {
		// Real time, so the 0.2 s delay in Update still passes when Time.timeScale is 0.
		startTime = Time.realtimeSinceStartup;
	}
	
	protected virtual void DoDelayedStart() {
		Debug.Log("MenuSelector(" + this + ").DoDelayedStart - isEnabled:" + isEnabled + ", points.Count:" + points.Count);
		if(isEnabled == true && points.Count > 0) {
			for(int i=0; i<points.Count; ++i) {
				if(points[i].IsActive()) {
					ChangePoint(points[i]);
					break;
				}
			}
		}
		
		// Set even when no point was chosen, so the delayed start runs only once.
		hasDoneDelayedStart = true;
		
	}
	
	public void AddPoint(MenuSelectorPoint newPoint) {
		points.Add(newPoint);
	}
	
	private int joystickLen;
	
	protected void Update () {
        
		if(!hasDoneDelayedStart) {
			float currentTime = Time.realtimeSinceStartup;
			if(currentTime - startTime > 0.2f) {
				DoDelayedStart();
			}
		}
		
		if(isEnabled && currentPoint != null) {
			UpdateDirection();
		}
	}
	
	protected virtual void UpdateDirection() {
		if (isEnabled) {
			// The else makes x win when both axes change in one frame; the y change stays pending
			// and is taken the next frame.
			if (direction.x != newDirection.x) {
				newDirection.x = direction.x;
				// Returning to 0 updates the stored value but keeps the previous directionChange.
				if (direction.x != 0) {
					directionChange = (direction.x > 0) ? DirectionChange.RIGHT : DirectionChange.LEFT;
				}
			}else if (direction.y != newDirection.y) {
				newDirection.y = direction.y;
				if (direction.y != 0) {
					directionChange = (direction.y > 0) ? DirectionChange.UP : DirectionChange.DOWN;
				}
			}
	
			if (shoulderDirection.x != newShoulderDirection.x) {
				newShoulderDirection.x = shoulderDirection.x;
				if (shoulderDirection.x != 0) {
					// Fires once per press and then resets to NONE, so holding the shoulder sends
					// nothing more.
					shoulderDirectionChange = (newShoulderDirection.x > 0) ? DirectionChange.RIGHT : DirectionChange.LEFT;
					if (onChangeShoulderDirection != null) { 
						onChangeShoulderDirection(shoulderDirectionChange);
					}
					shoulderDirectionChange = DirectionChange.NONE;
				}
			}
		}
	}
	
	public virtual void ChangePoint(string pointId) {
		// An unknown id yields null, which ChangePoint ignores.
		ChangePoint(GetPointById(pointId));
	}
	
	public virtual void ChangePoint(MenuSelectorPoint newPoint) {
		Debug.Log("MenuSelector[" + gameObject.name + "].ChangePoint - newPoint:" + (newPoint != null ? newPoint.id : "null"));
		if(joystickLen <= 0) {
			return;
		}
		if(newPoint != null) {
			if(currentPoint != null && currentPoint.coreObj != null) {
				// DontRequireReceiver lets core objects without an Unhighlight method pass without
				// an error.
				currentPoint.coreObj.SendMessage("Unhighlight", directionChange, SendMessageOptions.DontRequireReceiver);
			}
			currentPoint = newPoint;
			
			if(newPoint.parent != null) {
				gameObject.transform.parent = newPoint.parent;
			}
			
			if(leftPointerArrow != null) {
				leftPointerArrow.layer = ignoreLayer;
			}
			
			if(rightPointerArrow != null) {
				rightPointerArrow.layer = ignoreLayer;
			}
			if(currentPoint.type == MenuSelectorPointType.LEFT || currentPoint.type == MenuSelectorPointType.BOTH) {
				leftPointerArrow.layer = activeLayer;
				// Only x and y follow the anchor; the pointer keeps its own z.
				Vector3 newPos = leftPointer.transform.position;
				
				newPos.x = currentPoint.leftPos.position.x;
				newPos.y = currentPoint.leftPos.position.y;
				leftPointer.transform.position = newPos;
			}
			if(currentPoint.type == MenuSelectorPointType.RIGHT || currentPoint.type == MenuSelectorPointType.BOTH) {
				rightPointerArrow.layer = activeLayer;
				Vector3 newPos = rightPointer.transform.position;
				
				newPos.x = currentPoint.rightPos.position.x;
				newPos.y = currentPoint.rightPos.position.y;
				rightPointer.transform.position = newPos;
			}
			
			pointHistory.Enqueue(newPoint);
			if(currentPoint.coreObj != null) {
				currentPoint.coreObj.SendMessage("Highlight", directionChange, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	protected void GoBack() {
		if(onSelectMenuItem != null) {
			onSelectMenuItem("Back");
		}
	}

	protected virtual void SelectPoint() {
		if(onSelectMenuItem != null) {
			// Sends "Default" when no point is selected.
			onSelectMenuItem(currentPoint == null ? "Default" : currentPoint.id);
		}
	}
	
	protected MenuSelectorPoint GetPointById(string id) {
		// Linear search; the first match wins when ids repeat.
		foreach(MenuSelectorPoint point in points) {
			if(point.id == id) {
				return point;
			}
		}
		return null;
	}
}
