/*
 * One cell of a ball puzzle grid: whether it holds the ball and whether it is free of a box.
 */
public class BoxGrid {

	public bool hasBall;
	public bool isEmpty = true;
}
