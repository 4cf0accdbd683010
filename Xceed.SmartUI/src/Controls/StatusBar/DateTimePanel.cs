// DateTimePanel: a status bar panel showing the current date and time in its Format (a DateTime
// format string), updated every second.
using System;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.StatusBar
{
   public class DateTimePanel : Panel
   {
      public DateTimePanel( )
      {
         this.Text = DateTime.Now.ToString( m_format );

         m_timer = new Timer( );
         m_timer.Interval = 1000;
         m_timer.Tick += new EventHandler( this.Timer_Tick );
         m_timer.Start( );
      }

      public string Format
      {
         get
         {
            return m_format;
         }
         set
         {
            m_format = value;
            this.Text = DateTime.Now.ToString( m_format );
         }
      }

      /// <summary>
      /// The clock stops for good once the status bar holding it is disposed.
      /// </summary>
      private void Timer_Tick( object sender, EventArgs e )
      {
         if( this.ParentSmartControl != null && this.ParentSmartControl.IsDisposed )
         {
            m_timer.Stop( );
            return;
         }

         this.Text = DateTime.Now.ToString( m_format );
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing && m_timer != null )
         {
            m_timer.Dispose( );
            m_timer = null;
         }

         base.Dispose( disposing );
      }

      private string m_format = "G";
      private Timer m_timer;
   }
}
