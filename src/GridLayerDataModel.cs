/// <summary>
/// The kitchen around a level's grid: the floor's top and bottom and the four walls, by name.
/// </summary>
public class GridLayerDataModel
{
	public readonly string FloorTop;
	public readonly string FloorBottom;
	public readonly string WallA;
	public readonly string WallB;
	public readonly string WallC;
	public readonly string WallD;

	public GridLayerDataModel(string inFloorTop, string inFloorBottom, string inWallA, string inWallB, string inWallC, string inWallD)
	{
		FloorTop = inFloorTop;
		FloorBottom = inFloorBottom;
		WallA = inWallA;
		WallB = inWallB;
		WallC = inWallC;
		WallD = inWallD;
	}
}
