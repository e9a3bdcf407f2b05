namespace TiledMap
{
	[global::System.Serializable]
	public class SubMapPosition
	{
		/// <summary>
		/// Number of sub units along one cell edge.
		/// </summary>
		public const double SubDevision = 10;
		public readonly double subX;
		public readonly double subZ;
		public readonly int mapX;
		public readonly int mapZ;
		private double _length = -1;
		public SubMapPosition (double subX, double subZ)
		{
			this.subX = subX;
			this.subZ = subZ;
			// Floors toward negative infinity for whole sub values, where a plain cast would round
			// toward zero: -1 gives (0/10)-1 = -1, -10 gives -1.9 and so -1, -11 gives -2, and 15
			// gives 1.
			mapX = (int)((((subX < 0) ? 1 : 0) + subX) / SubDevision - ((subX < 0) ? 1 : 0));
			mapZ = (int)((((subZ < 0) ? 1 : 0) + subZ) / SubDevision - ((subZ < 0) ? 1 : 0));
		}
		public static SubMapPosition One {
			get {
				return new SubMapPosition (SubDevision, SubDevision);
			}
		}
		public static SubMapPosition Half {
			get {
				return new SubMapPosition (SubDevision / 2, SubDevision / 2);
			}
		}
		public static SubMapPosition UpOne {
			get {
				return new SubMapPosition (0, SubDevision);
			}
		}
		public static SubMapPosition DownOne {
			get {
				return new SubMapPosition (0, -1 * SubDevision);
			}
		}
		public static SubMapPosition LeftOne {
			get {
				return new SubMapPosition (-1 * SubDevision, 0);
			}
		}
		public static SubMapPosition RightOne {
			get {
				return new SubMapPosition (SubDevision, 0);
			}
		}
		public static SubMapPosition UpRightOne {
			get {
				return new SubMapPosition (SubDevision, SubDevision);
			}
		}
		public static SubMapPosition DownRightOne {
			get {
				return new SubMapPosition (SubDevision, -1 * SubDevision);
			}
		}
		public static SubMapPosition UpLeftOne {
			get {
				return new SubMapPosition (-1 * SubDevision, SubDevision);
			}
		}
		public static SubMapPosition DownLeftOne {
			get {
				return new SubMapPosition (-1 * SubDevision, -1 * SubDevision);
			}
		}
		public static SubMapPosition FromMap (int x, int z)
		{
			return new SubMapPosition (x * SubDevision, z * SubDevision);
		}

		/// <summary>
		/// 現在位置にいると仮定したSubMapPositionを返す
		/// </summary>
		/// <returns>The current center.</returns>
		public SubMapPosition GetCurrentCenter ()
		{
			// Cell (2, 3) gives (25, 35), the middle of that cell.
			return new SubMapPosition ((mapX * SubDevision) + (SubDevision / 2), (mapZ * SubDevision) + (SubDevision / 2));
		}

		public UnityEngine.Vector3 GetVector3 ()
		{
			// One world unit per cell with y fixed at 0: subX 25 maps to x 2.5.
			return new UnityEngine.Vector3 ((float)subX / (float)SubDevision, 0, (float)subZ / (float)SubDevision);
		}

		public static SubMapPosition FromVector3 (UnityEngine.Vector3 vec)
		{
			return new SubMapPosition (vec.x * SubDevision, vec.z * SubDevision);
		}

		public override string ToString ()
		{
			return string.Format ("[SubMapPosition subX:{0}, subZ:{1}, mapX:{2}, mapZ:{3} length:" + length + "]", subX, subZ, mapX, mapZ);
		}

		public SubMapPosition Clone ()
		{
			return new SubMapPosition (subX, subZ);
		}

		/// <summary>
		/// わり算は無理っぽいので、長さを1と考えた数値を返す。
		/// 長さ0の場合、SubMapPosition(0, 0)を返す。
		/// </summary>
		/// <returns>The normalised.</returns>
		public SubMapPosition Normalised ()
		{
			// The result has length 1 in sub units, a tenth of a cell: (30, 40) has length 50 and
			// gives (0.6, 0.8).
			return length == 0 ? new SubMapPosition (0, 0) : new SubMapPosition (subX / length, subZ / length);
		}

		public double length {
			get {
				// Caching relies on the fields being readonly; a zero length is never cached and
				// is recomputed on each read.
				if (_length > 0) {
					return _length;
				}
				_length = System.Math.Sqrt ((subX * subX) + (subZ * subZ));
				return _length;
			}
		}

		// http://stackoverflow.com/questions/8068458/fastest-square-root-integer least operation algorithm
		public static long Isqrt (long value)
		{
			if (value == 0) {
				return 0;
			}
			// Newton's iteration on integers; it stops when the estimate no longer shrinks, so 10
			// returns 3.
			long estimate = (value / 2) + 1;
			long nextEstimate = (estimate + (value / estimate)) / 2;
			while (nextEstimate < estimate) {
				estimate = nextEstimate;
				nextEstimate = (estimate + (value / estimate)) / 2;
			}
			return estimate;
		}

		public static double Distance (SubMapPosition a, SubMapPosition b)
		{
			return (a - b).length;
		}

		public static SubMapPosition operator * (SubMapPosition a, double b)
		{
			return new SubMapPosition (a.subX * b, a.subZ * b);
		}

		public static SubMapPosition operator + (SubMapPosition a, SubMapPosition b)
		{
			return new SubMapPosition (a.subX + b.subX, a.subZ + b.subZ);
		}

		public static SubMapPosition operator - (SubMapPosition a, SubMapPosition b)
		{
			return new SubMapPosition (a.subX - b.subX, a.subZ - b.subZ);
		}

		public static bool operator == (SubMapPosition a, SubMapPosition b)
		{
			// Catches both sides being null or the same reference before any field is read.
			if (object.Equals (a, b)) {
				return true;
			}
			if ((object)a == null || (object)b == null) {
				return false;
			}
			// Only the cell is compared, so two positions with different sub values in the same
			// cell are equal.
			return a.mapX == b.mapX && a.mapZ == b.mapZ;
		}

		public static bool operator != (SubMapPosition a, SubMapPosition b)
		{
			return !(a == b);
		}
	}
}
namespace PathFinding
{
	public class PriorityQueue<T> where T : IPriorityItem {
		T[] binaryHeap;

		
		/// <summary>
		/// Total number of nodes in the tree
		/// This is equal to the number of items +1 since
		/// this implementation(igoring index 0) reduces pointer arithmetic
		///
		/// \see binaryHeap
		/// </summary>
		public int numberOfItems;
			
		
		/// <summary>
		/// How much the heap grows when it is full
		///
		/// \see binaryHeap
		/// </summary>
		public float growthFactor = 2;

		public PriorityQueue (int numberOfElements)
		{
			//Create a new array with room for numberOfElements
			binaryHeap = new T[numberOfElements];
			
			//In the C implementation of this heap(see wikipedia, there is a direct copy of this code),
			//The numberOfItems variable is 0, but since there is no comparison needed for any number with uint 0 (does not exist)
			//to check for a swap operation, and due to the fact that the pathfinding is slow enough for this little detail not to cause a measurable impact on the performance
			//I have moved this variable to one, this reduces the pointer arithmetic when retrieving and updating elements in the tree.
			numberOfItems = 1;
		}

		public void Clear ()
		{
			numberOfItems = 1;
		}

		public T GetNode (int i)
		{
			return binaryHeap[i];
		}
		
		/// <summary>
		/// Adds a new node to the heap
		/// </summary>
		public void Add (T node)
		{
			if (node == null) {
				throw new System.ArgumentNullException ("Sending null node to BinaryHeap");
			}
			
			//Check if the array is completely full
			if (numberOfItems == binaryHeap.Length) {
				// Grows by at least 4 slots: length 1 becomes 5, length 8 becomes 16 at the
				// default factor.
				int newSize = System.Math.Max (binaryHeap.Length+4,(int)System.Math.Round (binaryHeap.Length * growthFactor));
				// Adding fails once the new size would pass 262144 slots.
				if (newSize > 1 << 18) {
					throw new System.Exception ("Binary Heap Size really large (2^18). A heap size this large is probably the cause of pathfinding running in an infinite loop. " +
						"\nRemove this check (in BinaryHeap.cs) if you are sure that it is not caused by a bug");
				}
				
				T[] newHeap = new T[newSize];
				
				for (int i=0;i<binaryHeap.Length;i++) {
					newHeap[i] = binaryHeap[i];
				}
				binaryHeap = newHeap;
			}
			
			//Bubble up
			binaryHeap[numberOfItems] = node;
			
			int bubbleIndex = numberOfItems;
			double nodeF = node.priority;
			
			while (bubbleIndex != 1) {

				int parentIndex = bubbleIndex / 2;
				
				if (nodeF < binaryHeap[parentIndex].priority) {
					binaryHeap[bubbleIndex] = binaryHeap[parentIndex];
					binaryHeap[parentIndex] = node;
					bubbleIndex = parentIndex;
				} else {
					break;
				}
			}
			
			numberOfItems++;
		}
		
		/// <summary>
		/// Returns the node with the lowest F score from the heap
		/// </summary>
		public T Remove ()
		{
			numberOfItems--;
			T returnItem = binaryHeap[1];

			// The last item moves to the root and sinks down; its old slot keeps a stale reference
			// beyond the count.
			binaryHeap[1] = binaryHeap[numberOfItems];
			
			int swapItem = 1, parent;

			do {
				parent = swapItem;

				int leftChild = parent * 2;
				if (leftChild + 1 <= numberOfItems) {
					//True if right child is also a valid child (e.g we should be checking for two childs)
					if (binaryHeap[parent].priority >= binaryHeap[leftChild].priority) {
						swapItem = leftChild;
					}
					// The right child is weighed against the better of parent and left child, so
					// the smaller child wins; with ">=" ties still swap downward.
					if (binaryHeap[swapItem].priority >= binaryHeap[leftChild + 1].priority) {
						swapItem = leftChild + 1;
					}
				} else if (leftChild <= numberOfItems) {
					//This if is true if there is a child node at all ( o )
					//																 /
					//																( o )
					//Which it will only be at the last level of the tree and only if the number of nodes are even
					//And if this child has lower F than the parent node
					if (binaryHeap[parent].priority >= binaryHeap[leftChild].priority) {
						swapItem = leftChild;
					}
				}
				
				if (parent != swapItem) {
					T tmpValue = binaryHeap[parent];
					binaryHeap[parent] = binaryHeap[swapItem];
					binaryHeap[swapItem] = tmpValue;
				} else {
					break;
				}
			} while (true);
			
			
			return returnItem;
		}

		/// <summary>
		/// Rebuilds the heap by trickeling down all items.
		/// Usually called after the hTarget on a number of nodes has been changed
		/// </summary>
		public void Rebuild ()
		{
			// Sifting each item up in index order keeps slots 1..i a valid min-heap after every
			// step, so the whole array ends up a heap.
			for (int i=2; i < numberOfItems; i++) {
				
				int bubbleIndex = i;
				T node = binaryHeap[i];
				double nodeF = node.priority;
				
				while (bubbleIndex != 1) {
					int parentIndex = bubbleIndex / 2;
					
					if (nodeF < binaryHeap[parentIndex].priority) {
						binaryHeap[bubbleIndex] = binaryHeap[parentIndex];
						binaryHeap[parentIndex] = node;
						bubbleIndex = parentIndex;
					} else {
						break;
					}
				}
			}
		}
	}
}
namespace PathFinding
{
	public class WeightedGridArea
	{
		public float weight;
		public TiledMap.MapRectangle rect;
	}
}
public class PathfindingGridGenerator  : UnityEngine.MonoBehaviour {
}
