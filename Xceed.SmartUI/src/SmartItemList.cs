// SmartItemList: the enumerable views over a SmartItemCollection that SmartControl (VisibleItems,
// GetItemsFromType), SmartItem and SmartLayout walk with foreach.
using System;
using System.Collections;

namespace Xceed.SmartUI
{
   public class SmartItemList : IEnumerable
   {
      public enum EnumeratorType
      {
         VisibleSmartItems,
         SmartItemsFromType,
         SmartItemsFromTypeWithChildItems
      }

      /// <summary>
      /// An empty list.
      /// </summary>
      public SmartItemList( )
      {
      }

      internal SmartItemList( SmartItemCollection items, EnumeratorType enumeratorType )
      {
         m_items = items;
         m_enumeratorType = enumeratorType;
      }

      /// <summary>
      /// The type the "FromType" lists keep.
      /// </summary>
      public Type Type
      {
         get
         {
            return m_type;
         }
         set
         {
            m_type = value;
         }
      }

      /// <summary>
      /// With Inherit, the "FromType" lists also keep items of types derived from Type.
      /// </summary>
      public bool Inherit
      {
         get
         {
            return m_inherit;
         }
         set
         {
            m_inherit = value;
         }
      }

      public IEnumerator GetEnumerator( )
      {
         ArrayList list = new ArrayList( );

         if( m_items != null )
         {
            this.Fill( list, m_items );
         }

         return list.GetEnumerator( );
      }

      /// <summary>
      /// The list is taken when enumeration starts, so the collection may change while it is walked.
      /// Child items come right after their parent (depth first).
      /// </summary>
      private void Fill( ArrayList list, SmartItemCollection items )
      {
         foreach( SmartItem item in items )
         {
            if( item == null )
               continue;

            switch( m_enumeratorType )
            {
               case EnumeratorType.VisibleSmartItems:
                  if( item.IsVisible )
                     list.Add( item );
                  break;

               case EnumeratorType.SmartItemsFromType:
                  if( this.IsOfType( item ) )
                     list.Add( item );
                  break;

               case EnumeratorType.SmartItemsFromTypeWithChildItems:
                  if( this.IsOfType( item ) )
                     list.Add( item );

                  this.Fill( list, item.Items );
                  break;
            }
         }
      }

      private bool IsOfType( SmartItem item )
      {
         if( m_type == null )
            return true;

         if( m_inherit )
            return m_type.IsInstanceOfType( item );

         return item.GetType( ) == m_type;
      }

      private SmartItemCollection m_items;
      private EnumeratorType m_enumeratorType;
      private Type m_type;
      private bool m_inherit;
   }
}
