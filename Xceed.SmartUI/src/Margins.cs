// Margins: the four widths SmartItemCollection adds up (inner, outer, border, scroll bars) and
// SmartBorders reports.
namespace Xceed.SmartUI
{
   public struct Margins
   {
      /// <summary>
      /// All four sides are zero, the same value as default(Margins).
      /// </summary>
      public static readonly Margins Empty = new Margins( 0, 0, 0, 0 );

      /// <summary>
      /// The argument order is left, top, right, bottom; Group's (10, 4, 0, 0) means 10 on the left
      /// and 4 on top.
      /// </summary>
      public Margins( int left, int top, int right, int bottom )
      {
         m_left = left;
         m_top = top;
         m_right = right;
         m_bottom = bottom;
      }

      public int Left
      {
         get
         {
            return m_left;
         }
      }

      public int Top
      {
         get
         {
            return m_top;
         }
      }

      public int Right
      {
         get
         {
            return m_right;
         }
      }

      public int Bottom
      {
         get
         {
            return m_bottom;
         }
      }

      public bool IsEmpty
      {
         get
         {
            // True only when all four sides are zero. Negative sides are not treated as empty.
            return ( m_left == 0 ) && ( m_top == 0 ) && ( m_right == 0 ) && ( m_bottom == 0 );
         }
      }

      /// <summary>
      /// The sides are added one by one; for example, (10, 4, 0, 0) + (4, 6, 4, 6) = (14, 10, 4,
      /// 6).
      /// </summary>
      public static Margins operator +( Margins a, Margins b )
      {
         return new Margins( a.m_left + b.m_left, a.m_top + b.m_top, a.m_right + b.m_right, a.m_bottom + b.m_bottom );
      }

      /// <summary>
      /// Equality compares values through Equals, so separately built margins with the same four
      /// sides are equal.
      /// </summary>
      public static bool operator ==( Margins a, Margins b )
      {
         return a.Equals( b );
      }

      public static bool operator !=( Margins a, Margins b )
      {
         return !a.Equals( b );
      }

      public bool Equals( Margins other )
      {
         return ( m_left == other.m_left ) && ( m_top == other.m_top ) && ( m_right == other.m_right ) && ( m_bottom == other.m_bottom );
      }

      public override bool Equals( object obj )
      {
         // Null, or any object that is not a Margins, gives false.
         return ( obj is Margins ) && this.Equals( (Margins)obj );
      }

      public override int GetHashCode( )
      {
         // Each side is shifted 8 bits further and XORed in. So (1, 0, 0, 0) hashes to 1 and (0,
         // 1, 0, 0) to 256. Sides above 255 spill into the next side's bits, so unequal margins
         // can share a hash, which Equals then tells apart.
         return m_left ^ ( m_top << 8 ) ^ ( m_right << 16 ) ^ ( m_bottom << 24 );
      }

      private int m_left;
      private int m_top;
      private int m_right;
      private int m_bottom;
   }
}
