// Class attributes that SmartItem reads from an item's type: whether it is active in the
// designer, whether it is an internal item, and which DropDownForm shows its child items.
using System;

namespace Xceed.SmartUI.Attributes
{
   [AttributeUsage( AttributeTargets.Class )]
   public sealed class ActiveInDesignerAttribute : Attribute
   {
      public ActiveInDesignerAttribute( bool activeInDesigner )
      {
         m_activeInDesigner = activeInDesigner;
      }

      public bool ActiveInDesigner
      {
         get
         {
            return m_activeInDesigner;
         }
      }

      private bool m_activeInDesigner;
   }

   /// <summary>
   /// Internal items (scroll bar parts) raise no public SmartControl events.
   /// </summary>
   [AttributeUsage( AttributeTargets.Class )]
   public sealed class InternalSmartItemAttribute : Attribute
   {
      public InternalSmartItemAttribute( bool isInternal )
      {
         m_isInternal = isInternal;
      }

      public bool IsInternal
      {
         get
         {
            return m_isInternal;
         }
      }

      private bool m_isInternal;
   }

   /// <summary>
   /// Marks an item type that drops down its child items in a form of the given DropDownForm type.
   /// A press on the item closes an open drop-down again, and hovering a sibling with a drop-down
   /// moves the open drop-down to it.
   /// </summary>
   [AttributeUsage( AttributeTargets.Class )]
   public sealed class DropDownAttribute : Attribute
   {
      public DropDownAttribute( Type type )
      {
         m_type = type;
      }

      public Type Type
      {
         get
         {
            return m_type;
         }
      }

      public bool CloseDropDownOnParentMouseDown
      {
         get
         {
            return true;
         }
      }

      public bool LockDropDown
      {
         get
         {
            return false;
         }
      }

      private Type m_type;
   }
}
