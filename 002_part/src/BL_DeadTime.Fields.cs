public partial class BL_DeadTime {
	/// <summary>
	/// Host sets it to 0.5 on effect prefabs 1, 4 and 7.
	/// </summary>
	public float deadTime;
}
