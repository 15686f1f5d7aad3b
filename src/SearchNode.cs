// one step of the search: where it came from, the cost so far (g), that plus the guess to the goal (f)
public class SearchNode<State, Action>
{
	public SearchNode<State, Action> parent;
	public float g;
	public float f;
	public State state;
	public Action action;

	public SearchNode(SearchNode<State, Action> parent, float g, float f, State state, Action action)
	{
		this.parent = parent;
		this.g = g;
		this.f = f;
		this.state = state;
		this.action = action;
	}
}
