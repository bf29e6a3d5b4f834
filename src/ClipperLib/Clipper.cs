/*
 * Enums that pick a clipping operation, an input's role, a fill rule, and join and end styles,
 * plus internal edge-side and direction flags.
 */
namespace ClipperLib
{
  public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
  public enum PolyType { ptSubject, ptClip };

  public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };

  public enum JoinType { jtSquare, jtRound, jtMiter };
  public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };

  internal enum EdgeSide { esLeft, esRight };
  internal enum Direction { dRightToLeft, dLeftToRight };
}
