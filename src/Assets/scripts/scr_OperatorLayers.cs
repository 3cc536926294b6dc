/*
 * Keeps three tables of operators, for unconnected, connected and moving pieces, and gives each
 * piece a depth from its slot: slot k gets z = -(2k+1), so -1, -3, -5 and so on. Each table is
 * kept packed from index 0, which lets addToLayerArray find the first free slot by counting
 * trailing nulls. scr_Operator calls recalculateLayers with its old z and state when it leaves a
 * table, then addToLayerArray for the table it enters.
 */
using UnityEngine;

public class scr_OperatorLayers : MonoBehaviour {
	
	public const int CONNECTED = 0;
	public const int UNCONNECTED = 1;
	public const int MOVING = 2;
	
	private GameObject[] layerTable;
	private GameObject[] connectedLayerTable;
	private GameObject[] movingLayerTable;
	
	private int numberOfOperators;
	
	// Use this for initialization
	void Start () {
	
		// Operators are counted by tag once at start, and every table gets exactly that many
		// slots.
		numberOfOperators = countOperators();
		
		prepareLayerArray();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private int countOperators()
	{
		GameObject[] operators;
		operators = GameObject.FindGameObjectsWithTag("Operator");
		
		return operators.Length;
	}
	
	/// <summary>
	/// All operators start in the unconnected table, in the order FindGameObjectsWithTag returns
	/// them, at depths -1, -3, -5 and onward.
	/// </summary>
	private void prepareLayerArray()
	{
		layerTable = new GameObject[numberOfOperators];
		
		GameObject[] operators = GameObject.FindGameObjectsWithTag("Operator");
		
		int layerArrayPosition = 0;
		int default_layer = 1;
		foreach (GameObject op in operators)
		{
			layerTable[layerArrayPosition] = op;
			
			op.GetComponent<scr_Operator>().setLayer(-default_layer);
			
			layerArrayPosition ++;
			default_layer += 2;
		}
		
		connectedLayerTable = new GameObject[numberOfOperators];
		movingLayerTable = new GameObject[numberOfOperators];
		
	}
	
	public void recalculateLayers(int removedLayer, int state)
	{
		GameObject[] workingTable;
		switch (state)
		{
			case CONNECTED: workingTable = connectedLayerTable; break;
			case UNCONNECTED: workingTable = layerTable; break;
			case MOVING: workingTable = movingLayerTable; break;
			default: workingTable = null; break;
		}
		
		// Inverts the depth rule: z = -5 gives slot 2. Later entries then shift down one slot each
		// and get a new depth, stopping at a null or the table's end, which keeps the table
		// packed.
		int removedLayerArrayPosition = (-removedLayer-1)/2;
		
		workingTable[removedLayerArrayPosition] = null;
		
		for(;
			(removedLayerArrayPosition < workingTable.Length - 1) && (workingTable[removedLayerArrayPosition+1] != null ) ;
			removedLayerArrayPosition++)
		{
			workingTable[removedLayerArrayPosition] = workingTable[removedLayerArrayPosition+1];
			workingTable[removedLayerArrayPosition+1] = null;
			workingTable[removedLayerArrayPosition].gameObject.GetComponent<scr_Operator>().setLayer(- (removedLayerArrayPosition*2 +1) );
		}
	}
	
	public void addToLayerArray(GameObject gameObject, int state)
	{
		GameObject[] workingTable;
		switch (state)
		{
			case CONNECTED: workingTable = connectedLayerTable; break;
			case UNCONNECTED: workingTable = layerTable; break;
			case MOVING: workingTable = movingLayerTable; break;
			default: workingTable = null; break;
		}
		
		// Trailing nulls give the first free index: length 4 holding [A, B, null, null] has 2
		// free, so the piece goes to index 2 at depth -5.
		int nextFreeArrayPosition = numberOfFreeSlots(workingTable);
		
		workingTable[workingTable.Length - nextFreeArrayPosition] = gameObject;
		
		workingTable[workingTable.Length - nextFreeArrayPosition].gameObject.GetComponent<scr_Operator>().setLayer(- ( (workingTable.Length - nextFreeArrayPosition) *2 + 1) );
	}
	
	private int numberOfFreeSlots(GameObject[] table)
	{
		int arrayPosition = table.Length - 1;
		int numberOfFreeSlots = 0;
		
		for(; (arrayPosition >= 0) && (table[arrayPosition] == null ) ; arrayPosition--)
		{
			numberOfFreeSlots ++;
		}
		
		return numberOfFreeSlots;
	}
}
