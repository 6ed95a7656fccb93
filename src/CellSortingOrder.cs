/// <summary>
/// Sorting orders of a grid cell at rest: the cell's sprite, and the count text of a counter
/// blocker above it.
/// </summary>
public enum CellSortingOrder
{
	BASE_SORTING_ORDER = 12,
	COUNT_SORTING_ORDER = 15
}
