/// <summary>
/// Lists the three axes and the touch-driven control states as enums.
/// </summary>
public	enum	ConstraintAxis	{X, Y, Z}
public	enum	ControlState	{	WaitingForFirstTouch, WaitingForSecondTouch, MovingCharacter, 
							WaitingForMovement, ZoomingCamera, RotatingCamera, WaitingForNoFingers	}
