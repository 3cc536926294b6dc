/*
 * Drives one draggable operator piece. Its children tagged Pin are laid into a grid, and when the
 * player drops the piece with every pin ready, it snaps onto matching dots in the level's dot
 * grid, but only if those dots exist and suit the operation. scr_OperatorMultitouch calls
 * touchBegan, touchMoved and touchEnded in that order for one press. Each pick-up and drop reports
 * to scr_OperatorLayers on obj_LevelControler, so the piece moves between its unconnected, moving
 * and connected tables. The z field holds the depth that identifies the piece's slot in those
 * tables, so it is read before any step that rewrites position.z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scr_Operator : MonoBehaviour
{
	/// <summary>
	/// Added to 1 for the picked-up size, so a lifted piece grows to 1.15 over animationDuration
	/// seconds.
	/// </summary>
	private const float scale = 0.15f;
	private const float animationDuration = 0.2f;
	
	public enum Operations
	{
		Add,
		Subtract,
		Multiply,
		Divide,
		Power,
		Root,
		Modulo
	}
	
	public Operations operation;
	public int value;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	private bool connected;
	private bool mouseReleased;
	/// <summary>
	/// Depth of the piece as last read or set; scr_OperatorLayers maps slot k to z = -(2k+1), and
	/// this value is what it uses to find the slot again.
	/// </summary>
	private int z;
	
	public AudioSource startClickSound;
	public AudioSource endClickSound;
	public AudioSource placedClickSound;
	
	public bool biggerAnimation;
	
	private scr_Juiciness juiciness;
	
	/// <summary>
	/// Set when a press starts on a connected piece that is not on top of all its dots; the piece
	/// then wobbles around positionAtBeginingOfImpossibleMove instead of following the pointer
	/// until the press ends.
	/// </summary>
	private bool impossibleMove;
	private Vector3 positionAtBeginingOfImpossibleMove = new Vector3(0, 0, 0);
	/// <summary>
	/// Pins indexed by their local position in steps of 10 units; cells with no pin stay null, so a
	/// piece of any shape fits in its bounding grid.
	/// </summary>
	private GameObject[,] pinArray;
	
	private void Start()
	{
		showText ();
		connected = false;
		mouseReleased = true;
		z = (int)transform.position.z;
		juiciness = GetComponent<scr_Juiciness>();
		
		createPinArray();
	}
	
	public bool isConnected()
	{
		return connected;
	}
	
	public bool isClicked()
	{
		return !mouseReleased;
	}
	
	/// <summary>
	/// Sizes the grid from the span of the pins' local coordinates. Example: pins at local x 0, 10,
	/// 20 and y 0, 10 give (20-0)/10+1 = 3 columns and (10-0)/10+1 = 2 rows.
	/// </summary>
	private void createPinArray()
	{
		GameObject[] pins = getPins();
		float[] maxMin = getMaxMin(pins);
		
		pinArray = new GameObject[(Mathf.RoundToInt(maxMin[0])-Mathf.RoundToInt(maxMin[1]))/10+1, (Mathf.RoundToInt(maxMin[2])-Mathf.RoundToInt(maxMin[3]))/10+1];
		
		insertPinsToArray(maxMin[1], maxMin[3], pins);
	}
	
	private GameObject[] getPins()
	{
		List<GameObject> pins = new List<GameObject>();
		Transform transformOperator = this.transform;
		
		foreach (Transform child in transformOperator)
		{
            if (child.tag == "Pin")
            {
            	pins.Add(child.gameObject);
            }
		}
		
		return pins.ToArray();
	}
	
	/// <summary>
	/// Returns {maxX, minX, maxY, minY} of the local positions, the order that createPinArray
	/// indexes by.
	/// </summary>
	private float[] getMaxMin(GameObject[] dots)
	{
		float maxX = float.MinValue;
		float minX = float.MaxValue;
		float maxY = float.MinValue;
		float minY = float.MaxValue;
		
		for (int i=0; i<dots.Length; i++)
		{
			float x = dots[i].transform.localPosition.x;
			float y = dots[i].transform.localPosition.y;
			
			if (maxX < x) maxX = x;
			
			if (minX > x) minX = x;
			
			if (maxY < y) maxY = y;
			
			if (minY > y) minY = y;
		}
		return new float[] {maxX, minX, maxY, minY};
	}
	
	private void insertPinsToArray(float minX, float minY, GameObject[] pins)
	{
		for (int i=0; i<pins.Length; i++)
		{
			float x = pins[i].transform.localPosition.x;
			float y = pins[i].transform.localPosition.y;
			
			// Rounding absorbs small float drift; a pin at local x 19.98 with minX 0 lands in
			// column 2.
			int positionX = Mathf.RoundToInt((x-minX)/(10));
			int positionY = Mathf.RoundToInt((y-minY)/(10));
			
			pinArray[positionX, positionY] = pins[i];
		}
	}
	
	private void Update()
	{
	}
	
	public int getValue()
	{
		return value;
	}
	
	public Operations getOperation()
	{
		return operation;
	}
	
	public void setLayer(int defaultLayer)
	{
		z = defaultLayer;
		changeZOfGameobject(this.gameObject, defaultLayer);
	}
	
	private void changeZOfGameobject(GameObject gameObject, int newZ)
	{
		Vector3 pos = gameObject.transform.position;
		pos.z = newZ;
		gameObject.transform.position = pos;
	}
	
	/// <summary>
	/// Starts a drag only if no press is active and the piece is either free or on top of all its
	/// dots; a connected piece that is covered gets the wobble state instead. The offset is
	/// recorded in every case so later moves keep the grab point under the finger.
	/// </summary>
	public void touchBegan(Vector2 touchPosition)
	{
			if (mouseReleased)
			{
				if (!connected ||
					(connected && isTopOnAllDots()))
				{
					Vibration.VibrateIfOn(30);
					startClickSound.Play();
					// z must be read before changeSortingLayer, which forces position.z to 1;
					// recalculateLayers needs the old depth to free this piece's slot in its
					// previous table.
					z = (int)transform.position.z;
					changeSortingLayer("MovingOperator");
					
					GameObject levelControler = GameObject.Find("obj_LevelControler");
					if (connected)
						levelControler.GetComponent<scr_OperatorLayers>().recalculateLayers(z, scr_OperatorLayers.CONNECTED);
					else
						levelControler.GetComponent<scr_OperatorLayers>().recalculateLayers(z, scr_OperatorLayers.UNCONNECTED);
					
					levelControler.GetComponent<scr_OperatorLayers>().addToLayerArray(this.gameObject, scr_OperatorLayers.MOVING);
					
					// addToLayerArray sets a new depth through setLayer, so z is re-read to hold
					// the moving-table depth that touchEnded will later free.
					z = (int)transform.position.z;
					
					mouseReleased = false;
					
					juiciness.stopAllAnimations();
					juiciness.addAnimation(scr_Juiciness.ZOOMIN,
											 scr_Juiciness.OUTCUBIC,
											 transform.localScale.x,
											 1+scale,
											 animationDuration);
				}
				
				if (connected &&
					!isTopOnAllDots())
				{
					 positionAtBeginingOfImpossibleMove = transform.position;
					 impossibleMove = true;
				}
			}
		
		// Gap between the piece and the touch in world space, taken at screen depth 0.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, 0));
	}
	
	public void touchMoved(Vector2 touchPosition)
	{
			if (impossibleMove)
			{
				imposibleMoveEffect(touchPosition);
				return;
			}
			
			// unconnected is assigned only when connected is true, because || skips its second
			// operand otherwise; it marks a connected piece that is now being lifted off its dots.
			bool unconnected = false;
			if (!connected ||
				(unconnected = isTopOnAllDots()))
			{
				// Converts at depth z and then forces z back, so dragging changes only x and y.
				Vector3 curScreenPoint = new Vector3(touchPosition.x, touchPosition.y, z);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				
				Vector3 newCurPosition = new Vector3(curPosition.x, curPosition.y, z);
				
					transform.position = newCurPosition;
				
				// The piece detaches on its first move, not on the press, so a tap on a connected
				// piece leaves it attached and touchEnded takes the connected branch.
				if (unconnected)
				{
					unconnectFromDots();
					resetColorTone();
				}
			}
	}
                
	/// <summary>
	/// Moves the piece a damped, capped distance toward the pointer: one tenth of the pointer's
	/// travel, limited to 0.5 world units.
	/// </summary>
	public void imposibleMoveEffect(Vector2 touchPosition)
	{
		float maxVectorSize = 0.5f;
		
		Vector3 curScreenPoint = new Vector3(touchPosition.x, touchPosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		Vector3 newCurPosition = new Vector3(curPosition.x, curPosition.y, 0);
		
		Vector3 moveVector = (newCurPosition - positionAtBeginingOfImpossibleMove) * 0.1f;
		float coefficient = moveVector.magnitude / maxVectorSize;
		if (moveVector.magnitude > maxVectorSize)
		{
			moveVector = moveVector.normalized * maxVectorSize;
		}else{
			// The polynomial equals 1-(1-c)^5, an ease-out that reaches 1 at c = 1 and so meets
			// the cap smoothly. Example: a pointer 2 units away gives a raw vector of 0.2, c = 0.4
			// and factor 1-0.6^5 = 0.922, so the piece shifts about 0.46 units.
			moveVector = moveVector.normalized * maxVectorSize * (
				Mathf.Pow(coefficient, 5) - 5*Mathf.Pow(coefficient, 4) + 10*Mathf.Pow(coefficient, 3) - 10*Mathf.Pow(coefficient, 2) + 5*coefficient );
		}
		transform.position = positionAtBeginingOfImpossibleMove + moveVector;
	}

	/// <summary>
	/// Ends a drag started by touchBegan: scales back to 1, then keeps an existing connection,
	/// tries to connect, or returns the piece to the unconnected table. A wobbling press skips that
	/// block because mouseReleased stayed true, and only snaps back.
	/// </summary>
	public void touchEnded()
	{
		
		if (!mouseReleased)
		{
			// Captured before changeSortingLayer resets position.z to 1, so the moving-table slot
			// can still be freed.
			z = (int)transform.position.z;
			
			juiciness.stopAllAnimations();
			juiciness.addAnimation(scr_Juiciness.ZOOMIN,
									 scr_Juiciness.OUTCUBIC,
									 transform.localScale.x,
									 1,
									 animationDuration);
			
			// Still connected here means the press never moved the piece, since the first move
			// detaches it.
			if (connected)
			{
				placedClickSound.Play();
				
				Vibration.VibrateIfOn(40);
				
				changeSortingLayer("PlacedOperators");
				
				changeConnectedLayer();
					
				mouseReleased = true;
				return;
			}
			else
			{
				// connectToDots can refuse, so connected is tested again instead of using an else.
				if (isAllPinsConnected())
				{
					connectToDots();
				}
				if (!connected)
				{
					endClickSound.Play();
					
					changeSortingLayer("Operators");
					
					GameObject levelControler = GameObject.Find("obj_LevelControler");
					levelControler.GetComponent<scr_OperatorLayers>().recalculateLayers(z, scr_OperatorLayers.MOVING);
					levelControler.GetComponent<scr_OperatorLayers>().addToLayerArray(this.gameObject, scr_OperatorLayers.UNCONNECTED);
				}
				
				mouseReleased = true;
			}
		}
		
		// Snaps back by animating the first pin onto the dot it is still attached to; one pin is
		// enough because the whole piece moves with it.
		if (impossibleMove)
		{
			impossibleMove = false;
			
			foreach (Transform child in transform)
			{
				if (child.tag == "Pin")
				{
					moveToDotPosition(child.gameObject);
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Writes the operation symbol and value into each OperatorText child, then fills the exponent.
	/// Negative multipliers and divisors are bracketed, e.g. Multiply with -3 shows ×(-3).
	/// </summary>
	private void showText()
	{
		foreach (Transform child in transform)
        {
            if (child.tag == "OperatorText")
            {
            	TextMesh tm = child.gameObject.GetComponent<TextMesh>();
            	switch (operation)
            	{
            		case Operations.Add: tm.text = "+" + value; break;
            		case Operations.Subtract: tm.text = "-" + value; break;
					case Operations.Multiply:
						if (value < 0)
							tm.text = "×(" + value + ")";
						else
							tm.text = "×" + value;
						break;
            		case Operations.Divide:
            			if (value < 0)
							tm.text = "÷(" + value + ")";
						else
							tm.text = "÷" + value;
						break;
            		// Power shows only x; its value goes into the OperatorExponent child through
            		// showExponent.
            		case Operations.Power: tm.text = "x"; break;
            		case Operations.Root:
						tm.font = (Font) Resources.Load("Fonts/fnt_Fabada");
						child.gameObject.GetComponent<MeshRenderer>().material = tm.font.material;
						tm.text = "√"; break;
					case Operations.Modulo: tm.text = "%" + value; break;
            	}
            }
        }
		showExponent();
	}
	
	private void showExponent()
	{
		if (operation.Equals(Operations.Power) ||
			operation.Equals(Operations.Root))
		{
			// A root of degree 2 shows no index, so it reads as a plain square root sign.
			if (!(operation.Equals(Operations.Root) &&
				value == 2))
			{
        		foreach (Transform child in transform)
        		{
            		if (child.tag == "OperatorExponent")
            		{
            			TextMesh tm = child.gameObject.GetComponent<TextMesh>();
            			tm.text = value.ToString();
            		}
        		}
        	}
        }
	}
	
	/// <summary>
	/// Moves the sprite and its text and exponent children to the named sorting layer together,
	/// then sets position.z to 1; callers that need the old depth read z first.
	/// </summary>
	private void changeSortingLayer(string sortingLayer)
	{
		foreach (Transform child in transform)
        {
            if (child.tag == "OperatorText" || child.tag == "OperatorExponent")
            {
            	child.gameObject.GetComponent<scr_TextValueLayer>().setSortingLayer(sortingLayer);
            }
        }
        
        GetComponent<Renderer>().sortingLayerName = sortingLayer;
        
        changeZOfGameobject(this.gameObject, 1);
	}
	
	/// <summary>
	/// Finds the largest getLabelSum among the dots, starting from 0, adds a label one above it to
	/// every dot, and returns that largest sum. Example: sums 0 and 2 give label 3 on each dot and
	/// a return of 2.
	/// </summary>
	private int biggestLayer(ArrayList dots)
	{
		int biggest = 0;
		int labelSum;
		foreach (GameObject dot in dots)
			if ((labelSum = dot.GetComponent<scr_Dot>().getLabelSum()) > biggest)
				biggest = labelSum;
		
		foreach (GameObject dot in dots)
			dot.GetComponent<scr_Dot>().addLabel(biggest+1);
		
		return biggest;
	}
	
	/// <summary>
	/// Picks the pin nearest a dot as the anchor, then maps every pin (i, j) to dot (i-minX+dotX,
	/// j-minY+dotY). Example: anchor pin (1, 0) over dot (4, 3) puts pin (0, 0) on dot (3, 3). The
	/// piece attaches only if all checks pass; otherwise nothing changes and touchEnded treats it
	/// as unconnected.
	/// </summary>
	private void connectToDots()
	{
		scr_LevelControler levelControler =GameObject.Find("obj_LevelControler").GetComponent<scr_LevelControler>();
		
		int minX=0;
		int minY=0;

		GameObject dotAtMinDistance = null;
		float minDistance = float.MaxValue;
		
		for (int i=0; i<pinArray.GetLength(0); i++)
		{
			for (int j=0; j<pinArray.GetLength(1); j++)
			{
				if (pinArray[i, j] != null &&
					pinArray[i, j].GetComponent<scr_Pin>().getConnectionDistance() < minDistance)
				{
					minDistance = pinArray[i, j].GetComponent<scr_Pin>().getConnectionDistance();
					minX = i;
					minY = j;
					dotAtMinDistance = pinArray[i, j].GetComponent<scr_Pin>().getCollidingDot();
				}
			}
		}
		int coordinateOfDotX = dotAtMinDistance.GetComponent<scr_Dot>().getPositionInDotArrayX();
		int coordinateOfDotY = dotAtMinDistance.GetComponent<scr_Dot>().getPositionInDotArrayY();
		// && stops at the first failure, so the divide and root checks only ever see dots that
		// exist.
		if (!isConnectionDotsNull(minX, minY, coordinateOfDotX, coordinateOfDotY, levelControler) &&
			isDividable(minX, minY, coordinateOfDotX, coordinateOfDotY, levelControler) &&
			isRootable(minX, minY, coordinateOfDotX, coordinateOfDotY, levelControler))
		{
			Vibration.VibrateIfOn(40);
			placedClickSound.Play();
		
			changeSortingLayer("PlacedOperators");
		
			ArrayList dots = new ArrayList();
			for (int i=0; i<pinArray.GetLength(0); i++)
			{
				for (int j=0; j<pinArray.GetLength(1); j++)
				{
					if (pinArray[i, j] != null)
					{
						GameObject dot = levelControler.getDotFromDotArray(i-minX+coordinateOfDotX, j-minY+coordinateOfDotY);
						dots.Add(dot);
						pinArray[i, j].GetComponent<scr_Pin>().attachToDot(dot);
					}
				}
			}
			
			connected = true;
			int biggestLabel = biggestLayer(dots);
			
			moveToDotPosition(pinArray[minX, minY]);
			changeConnectedLayer();
		
			// biggestLabel+1 is decremented again inside changeColorTone, so the tint is 15 per
			// step of the highest label found.
			changeColorTone(biggestLabel+1);
		}
	}
	
	/// <summary>
	/// Returns true as soon as getDotFromDotArray yields no dot for any pin's mapped cell.
	/// </summary>
	private bool isConnectionDotsNull(int coordinateOfPinInArrayX, int coordinateOfPinInArrayY, int coordinateOfDotX, int coordinateOfDotY, scr_LevelControler levelControler)
	{
		for (int i=0; i<pinArray.GetLength(0); i++)
		{
			for (int j=0; j<pinArray.GetLength(1); j++)
			{
				if (pinArray[i, j] != null)
				{
					GameObject dot = levelControler.getDotFromDotArray(i-coordinateOfPinInArrayX+coordinateOfDotX, j-coordinateOfPinInArrayY+coordinateOfDotY);
					
					if (dot == null)
						return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// For Divide, every target dot value must give 0 under C#'s %: 12 with 4 passes, 10 with 4
	/// leaves 2 and fails. Other operations always pass.
	/// </summary>
	private bool isDividable(int coordinateOfPinInArrayX, int coordinateOfPinInArrayY, int coordinateOfDotX, int coordinateOfDotY, scr_LevelControler levelControler)
	{
		if (operation.Equals(Operations.Divide))
		{
			for (int i=0; i<pinArray.GetLength(0); i++)
			{
				for (int j=0; j<pinArray.GetLength(1); j++)
				{
					if (pinArray[i, j] != null)
					{
						GameObject dot = levelControler.getDotFromDotArray(i-coordinateOfPinInArrayX+coordinateOfDotX, j-coordinateOfPinInArrayY+coordinateOfDotY);
						if (dot.GetComponent<scr_Dot>().getValue() % value != 0)
							return false;
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// For Root, each target dot must pass isRootableCondition; other operations always pass.
	/// </summary>
	private bool isRootable(int coordinateOfPinInArrayX, int coordinateOfPinInArrayY, int coordinateOfDotX, int coordinateOfDotY, scr_LevelControler levelControler)
	{
		if (operation.Equals(Operations.Root))
		{
			for (int i=0; i<pinArray.GetLength(0); i++)
			{
				for (int j=0; j<pinArray.GetLength(1); j++)
				{
					if (pinArray[i, j] != null)
					{
						GameObject dot = levelControler.getDotFromDotArray(i-coordinateOfPinInArrayX+coordinateOfDotX, j-coordinateOfPinInArrayY+coordinateOfDotY);
						if (!isRootableCondition(dot))
							return false;
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Accepts a dot only if its value has an integer root of degree value. With degree 3, 27 gives
	/// 3 and passes, and -8 gives 2 through the odd-degree branch; with degree 2, 8 gives 2.83 and
	/// fails, and every negative value fails.
	/// </summary>
	private bool isRootableCondition(GameObject dot)
	{
		if (dot.GetComponent<scr_Dot>().getValue() >= 0)
		{
			// The tiny tolerance absorbs floating-point error in Math.Pow, which can land a hair
			// above or below a whole number.
			if (!isEqualToZeroModuloOne(System.Math.Pow(dot.GetComponent<scr_Dot>().getValue(), (1.0/getValue())), 0.00000000000001))
			{
				return false;
			}
		}
		else
		{
			if (getValue()%2 == 1)
			{
				if (!isEqualToZeroModuloOne(System.Math.Pow(-dot.GetComponent<scr_Dot>().getValue(), (1.0/getValue())), 0.00000000000001))
				{
					return false;
				}
			}
			else
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// number%1 keeps the fractional part for the non-negative roots passed here; values within
	/// epsilon of 0 or of 1 count as whole, so both 3.0000000000000004 and 2.9999999999999996 pass.
	/// </summary>
	private bool isEqualToZeroModuloOne(double number, double epsilon)
	{
		number = number%1;
		if (number > 1-epsilon || number < epsilon)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Animates the piece so the given pin lands on its connected dot: scale returns to 1 while x
	/// and y spring there over 0.5 seconds. Running animations are stopped first.
	/// </summary>
	private void moveToDotPosition(GameObject pin)
	{
		juiciness.stopAllAnimations();
		
		GameObject dot = pin.GetComponent<scr_Pin>().getConnectedDot();
		
		Vector3 pos = calculateMoveVector(pin.transform, dot);
		
		ArrayList animations = new ArrayList();
		animations.Add(new EasingContainer(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, transform.localScale.x, 1, 0.5f));
		animations.Add(new EasingContainer(scr_Juiciness.TRANSLATEX, scr_Juiciness.ELASTIC, transform.position.x, pos.x, 0.5f));
		animations.Add(new EasingContainer(scr_Juiciness.TRANSLATEY, scr_Juiciness.ELASTIC, transform.position.y, pos.y, 0.5f));
		juiciness.addAnimations(animations);
	}
	
	/// <summary>
	/// Returns where the piece's centre must go for the pin to sit on the dot once scale is back to
	/// 1. The terms reduce to dot - (pin - centre)/scale; with scale 1.15 and the pin 1.15 units
	/// right of centre, the unscaled offset is 1, so x goes to dot.x - 1.
	/// </summary>
	private Vector3 calculateMoveVector(Transform child, GameObject collidingDot)
	{
		Vector3 pos = collidingDot.transform.position - child.transform.position;	
		pos += new Vector3(child.transform.position.x - transform.position.x - (child.transform.position.x - transform.position.x) / transform.localScale.x,
						   child.transform.position.y - transform.position.y - (child.transform.position.y - transform.position.y) / transform.localScale.y,
						   0);	
		pos += transform.position;
		
		return pos;
	}
	
	/// <summary>
	/// Frees the moving-table slot named by z and files the piece in the connected table; z must
	/// still hold the moving depth when this is called.
	/// </summary>
	private void changeConnectedLayer()
	{
		GameObject levelControler = GameObject.Find("obj_LevelControler");
		levelControler.GetComponent<scr_OperatorLayers>().recalculateLayers(z, scr_OperatorLayers.MOVING);
		levelControler.GetComponent<scr_OperatorLayers>().addToLayerArray(this.gameObject, scr_OperatorLayers.CONNECTED);
	}
	
	/// <summary>
	/// Detaches every pin from its dot and marks the piece free.
	/// </summary>
	private void unconnectFromDots()
	{
		foreach (Transform child in transform)
		{
            if (child.tag == "Pin")
            {
            	child.GetComponent<scr_Pin>().deattachFromDot();
            }
		}
		
		connected = false;
	}
	
	/// <summary>
	/// True when every Pin child reports isConnectReady; a piece with no pins counts as ready.
	/// </summary>
	private bool isAllPinsConnected()
	{
		foreach (Transform child in transform)
		{
            if (child.tag == "Pin" &&
            	!child.GetComponent<scr_Pin>().isConnectReady())
            {
            	return false;
            }
		}
		return true;
	}
	
	/// <summary>
	/// True when every pin reports isTopOnDot; touchBegan and touchMoved use it to decide whether a
	/// connected piece may be lifted.
	/// </summary>
	private bool isTopOnAllDots()
	{
		foreach (Transform child in transform)
		{
            if (child.tag == "Pin" &&
            	!child.GetComponent<scr_Pin>().isTopOnDot())
            {
            	return false;
            }
		}
		return true;
	}
	
	/// <summary>
	/// Brightens R, G and B by 15 per step of higestDotPosition-1, leaving alpha. Example: 3 gives
	/// +30. The byte cast wraps past 255, so 19 would give 270, which becomes 14.
	/// </summary>
	private void changeColorTone(int higestDotPosition)
	{
		higestDotPosition--;
		int changeToColor = higestDotPosition*15;

		GetComponent<Renderer>().material.color += new Color32((byte)changeToColor, (byte)changeToColor, (byte)changeToColor, 0);
	}
	
	/// <summary>
	/// Undoes the tint through scr_ColorSetter when a connected piece is lifted.
	/// </summary>
	private void resetColorTone()
	{
		GetComponent< scr_ColorSetter >().resetColor();
	}
	
}
