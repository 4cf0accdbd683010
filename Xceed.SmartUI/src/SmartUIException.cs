// Exceptions thrown by 014's classes (SmartControl, SmartItemCollection, SmartItem).
using System;

namespace Xceed.SmartUI
{
   public class SmartUIException : Exception
   {
      public SmartUIException( string message )
         : base( message )
      {
      }
   }

   internal class SmartUIInternalException : Exception
   {
      public SmartUIInternalException( string message )
         : base( message )
      {
      }
   }
}
