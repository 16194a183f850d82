/*
 * Per-hour leg record: nearest diamond, high-water offset, stream, plotted position.
 */
namespace Ixrinex.NavStation
{
	public class PassageTide
	{
		public TidalDiamond Diamond;
		public int Offset;
		public int Direction;
		public double Rate;
		public Position Position;
	}
}
