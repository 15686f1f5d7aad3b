using System.Collections.Generic;
using System.Linq;

// lowest priority comes out first, same priorities in the order they went in
public class PriorityQueue<TPriority, TValue>
{
	private SortedDictionary<TPriority, List<TValue>> dqueue = new SortedDictionary<TPriority, List<TValue>>();

	public bool IsEmpty
	{
		get { return dqueue.Count == 0; }
	}

	public void Enqueue(TValue value, TPriority priority)
	{
		List<TValue> lsamepriority;
		if (!dqueue.TryGetValue(priority, out lsamepriority))
		{
			lsamepriority = new List<TValue>();
			dqueue.Add(priority, lsamepriority);
		}
		lsamepriority.Add(value);
	}

	public TValue Dequeue()
	{
		KeyValuePair<TPriority, List<TValue>> lowest = dqueue.First();
		TValue value = lowest.Value[0];
		Remove(value, lowest.Key);
		return value;
	}

	// moves a queued value from its old priority to the new one
	public void Replace(TValue value, TPriority oldPriority, TPriority newPriority)
	{
		Remove(value, oldPriority);
		Enqueue(value, newPriority);
	}

	private void Remove(TValue value, TPriority priority)
	{
		List<TValue> lsamepriority = dqueue[priority];
		lsamepriority.Remove(value);
		if (lsamepriority.Count == 0)
		{
			dqueue.Remove(priority);
		}
	}
}
