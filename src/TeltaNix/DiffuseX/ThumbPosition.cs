/*
 * Nine screen anchors for the promo thumb, numbered 100 to 108 in row order.
 */
namespace TeltaNix.DiffuseX
{
	public enum ThumbPosition
	{
		TOP_LEFT = 100,
		TOP_CENTER = 101,
		TOP_RIGHT = 102,
		CENTER_LEFT = 103,
		CENTER = 104,
		CENTER_RIGHT = 105,
		BOTTOM_LEFT = 106,
		BOTTOM_CENTER = 107,
		BOTTOM_RIGHT = 108
	}
}
