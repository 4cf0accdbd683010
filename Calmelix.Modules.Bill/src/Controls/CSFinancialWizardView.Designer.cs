using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Modules.Company;
using Calmelix.Modules.Query.Controls;

namespace Calmelix.Modules.Bill.Controls
{
	public class CSFinancialWizardView : CSFinancialView
	{
		private PictureBox pictureBoxWizard;
		private RichTextBox richTextBox;
		private int errorretry=0;
		private int wizardStep =0;
		private IContainer components;
		private PictureBox pictureBoxArrowLeft;
		private PictureBox pictureBox6;
		private PictureBox pictureBoxArrowSerial;
		private PictureBox pictureBoxArrowBillTitle;
		private PictureBox pictureBoxArrowCurrency;
		private PictureBox pictureBoxArrowBankAccount;
		private PictureBox pictureBoxArrowAmounts;
		private PictureBox pictureBoxArrowStatus;
		private PictureBox pictureBoxArrowRemark;
		private GroupBox groupBoxWhatNext;
		private RadioButton radioButtonNewBill;
		private RadioButton radioButtonCopyBill;
		private RadioButton radioButtonSplitBill;
		private RadioButton radioButtonExit;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private PictureBox pictureBox3;
		private bool newBillCreated=false;
		private PictureBox pictureBoxArrowDates;
		private PictureBox pictureBoxArrowPartner;
		protected PictureBox pictureBox5;
	    private Button buttonShowDesc;
		private Button buttonCancel;
		private Button buttonNext;
		private Button buttonBack;
		private bool newBillByCopy=false;
	    private string rtfid=string.Empty;
		private string comboBoxStatusSelectedValue=string.Empty;
		private GroupBox groupBoxBillInfo;
		private Panel panelButton;
		private GroupBox groupBoxRemark;

		public CSFinancialWizardView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// The step buttons keep to the right end of the bottom bar whatever its width (their
			// anchors were set for the bar's width before scaling and put them off its left end).
			this.panelButtonBottom.Layout += new LayoutEventHandler(this.panelButtonBottom_Layout);
        }

		/// <summary>
		/// The wizard saves and reloads without asking its window.
		/// </summary>
		public override TabBase ParentTabBase
		{
			get { return base.ParentTabBase; }
			set
			{
				base.ParentTabBase = value;
				if (value != null)
				{
					value.DgrSave = DialogResult.OK;
					value.DgrReload = DialogResult.OK;
				}
			}
		}
		/// <summary>
		/// Method to navigate in the steps of wizard.
		/// </summary>
		public void ShowWizardStep()
		{
			try
			{
				switch (wizardStep)
				{
					case 0://Mi a teedik
						rtfid="0";
						HasCurrentRow(true);
						SetPanels(true,false, false, 0,0);
						buttonCancel.Visible=true;
						buttonBack.Visible=true;
						buttonNext.Text="Next >";
						groupBoxWhatNext.Visible=false;
						projectSelector.Visible=false;
						groupBoxBillInfo.Visible=false;
						splitter1.Enabled =false;
						this.splitter1.SplitPosition=290;
						richTextBox.Visible=true;
						break;
					case 1://Új szállítói vagy vevő számla felvétele
						rtfid="1";
						if (!newBillCreated) 
						{
							if (newBillByCopy)
							{
								parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.Copy);
							}
							else
							{
								parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.New);
							}
							newBillCreated=true;
						}
						SetPanels(true,false, true ,2,2);
						panelUpper.Controls.Add(this.groupBoxDirection);
						panelUpper.Controls.SetChildIndex(groupBoxDirection, 0);
						break;
					case 2://szállító megadása amennyiben kiválasztott van egy adott kategóriából.
						if (!radioButtonIncoming.Checked && !radioButtonOutgoing.Checked)
						{
							Log.Instance.NotifyUser("Nem választotta ki, hogy bevétel vagy kiadás számlát akar-e rögzíteni! Ennek megadása kötelező!");
							wizardStep--;
							ShowWizardStep();
							return;
						}
						rtfid="4";
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add(this.groupBoxPartner);
						panelUpper.Controls.SetChildIndex(groupBoxPartner, 0);
						splitter1.Enabled =false;
						this.splitter1.Location=new Point(290, 0);
						break;
					case 3://Számla cím és sorszám megadása
						rtfid="2";
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add( this.groupBoxHeader);
						panelUpper.Controls.SetChildIndex(groupBoxHeader, 0);
						pictureBoxArrowDates.Visible=true;
						projectSelector.Visible=false;
						pictureBoxWizard.Visible=true;
						splitter1.Enabled=false;
						this.splitter1.SplitPosition=290;
						labelTitle.Visible=true;
						comboBoxTitle.Visible=true;
						pictureBoxArrowBillTitle.Visible=true;
						textBoxSerialNumber.Visible=false;
						labelSerialNumber.Visible=false;
						pictureBoxArrowSerial.Visible=false;
						textBoxGenSerialNumber.Visible=false;
						labelGenSerialNumber.Visible=false;
						pictureBoxArrowBillTitle.Visible=true;
						break;
					case 4://Összegek megadása
						rtfid="7";
						SetPanels(true,false, true,0,0);
						panelLower.Controls.Add(this.groupBoxAmmounts);
						panelLower.Controls.SetChildIndex(groupBoxAmmounts, 0);
						this.panelStatus2.Visible=false;
						this.labelCurrency.Visible=true;
						this.comboBoxCurrency.Visible=true;
						this.pictureBoxArrowCurrency.Visible=true;
						this.labelNetSum.Visible=false;;
						this.textBoxNetSum.Visible=false;;
						this.pictureBoxArrowAmounts.Visible=false;
						this.labelGrossSum.Visible=false;;
						this.textBoxGrossSum.Visible=false;;
						this.labelTaxSum.Visible=false;;
						this.textBoxTaxSum.Visible=false;;
						this.labelTaxPercent.Visible=false;;
						this.textBoxTaxPercent.Visible=false;
						this.buttonCalculate.Visible=false;
						break;
					case 5://Calculator
						rtfid="8";
						SetPanels(true,true,true,0,0);
						panelLower.Controls.Add(this.groupBoxAmmounts);
						panelLower.Controls.Add(this.panelButton);
						panelLower.Controls.SetChildIndex(panelButton, 0);
						panelLower.Controls.SetChildIndex(groupBoxAmmounts, 0);
						this.panelStatus2.Visible=false;
						this.labelCurrency.Visible=false;
						this.comboBoxCurrency.Visible=false;
						this.pictureBoxArrowCurrency.Visible=false;
						this.labelNetSum.Visible=true;
						this.textBoxNetSum.Visible=true;
						this.pictureBoxArrowAmounts.Visible=true;
						this.labelGrossSum.Visible=true;
						this.textBoxGrossSum.Visible=true;
						this.labelTaxSum.Visible=true;
						this.textBoxTaxSum.Visible=true;;
						this.labelTaxPercent.Visible=true;
						this.textBoxTaxPercent.Visible=true;
						this.buttonCalculate.Visible=true;
						this.groupBoxItemList.Visible=true;
						break;
					case 6://Számla státusz megadása
						double netSum;
						if (rtfid=="8" && (!double.TryParse(this.textBoxNetSum.Text, out netSum) || netSum==0))
						{
							Log.Instance.NotifyUser("Please enter the Net (Pre-Tax), Tax, Gross amounts!\r\nTip: Enter any two values and click the calculator!");
							wizardStep--;
							ShowWizardStep();
							return;
						}
						rtfid="10";
						SetPanels(true,false, true,0,0);
						panelLower.Controls.Add(this.groupBoxAmmounts);
						panelLower.Controls.SetChildIndex(groupBoxAmmounts, 0);
						this.groupBoxAmmounts.Visible=true;
						this.panelStatus2.Visible=true;
						this.labelCurrency.Visible=false;
						this.comboBoxCurrency.Visible=false;
						this.pictureBoxArrowCurrency.Visible=false;
						this.labelNetSum.Visible=false;;
						this.textBoxNetSum.Visible=false;;
						this.pictureBoxArrowAmounts.Visible=false;
						this.labelGrossSum.Visible=false;;
						this.textBoxGrossSum.Visible=false;;
						this.labelTaxSum.Visible=false;;
						this.textBoxTaxSum.Visible=false;;
						this.labelTaxPercent.Visible=false;;
						this.textBoxTaxPercent.Visible=false;;
						this.buttonCalculate.Visible=false;
					break;
					case 7://Dátumok megadása a státusz szerint
						
						if (rtfid=="10")
						{
							if(this.comboBoxStatus.SelectedIndex<0)
							{
								Log.Instance.NotifyUser("Nem választott ki számla státuszt! Számla státusz megadása kötelező!");
								wizardStep--;
								ShowWizardStep();
								return;
							}
							comboBoxStatusSelectedValue = this.comboBoxStatus.SelectedValue.ToString();
							dateTimePickerPayDeadline.Visible=true;
							dateTimePickerActualPayDeadline.Visible=true;
							labelActualPayDeadline.Visible=true;
							labelPayDeadline.Visible=true;
							switch (comboBoxStatusSelectedValue)
							{
								case "OK":
									labelActualPayDeadline.Font=new Font(labelActualPayDeadline.Font,FontStyle.Underline);
									labelPayDeadline.Font=new Font(labelPayDeadline.Font,FontStyle.Underline);
									break;
								case "SZLA":
									labelActualPayDeadline.Font = new Font(labelActualPayDeadline.Font, FontStyle.Regular);
									labelPayDeadline.Font = new Font(labelPayDeadline.Font, FontStyle.Underline);
									break;
								case "PARTIALLY PAID":
									labelActualPayDeadline.Font = new Font(labelActualPayDeadline.Font, FontStyle.Regular);
									labelPayDeadline.Font = new Font(labelPayDeadline.Font, FontStyle.Underline);
									break;
								default:
									labelActualPayDeadline.Font=new Font(labelActualPayDeadline.Font,FontStyle.Regular);
									labelPayDeadline.Font=new Font(labelPayDeadline.Font,FontStyle.Regular);
									break;
							}
							labelIssue.Font=new Font(labelIssue.Font,FontStyle.Underline);
						}
						rtfid="6";
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add(this.groupBoxDates);
						panelUpper.Controls.SetChildIndex(groupBoxDates, 0);
						break;
					case 8://Bankszámla megadása
						if (rtfid=="6")
						{
							switch (comboBoxStatusSelectedValue)
							{
								case "OK":
									if (dateTimePickerActualPayDeadline.Value.Equals(System.DBNull.Value) || dateTimePickerPayDeadline.Value.Equals(System.DBNull.Value))
									{
										Log.Instance.NotifyUser("Please specify Issue Date, Due Date, Pay Date!");
										wizardStep--;
										ShowWizardStep();
										return;
									}
									break;
								case "PARTIALLY PAID":
									if (!dateTimePickerActualPayDeadline.Value.Equals(System.DBNull.Value) || dateTimePickerPayDeadline.Value.Equals(System.DBNull.Value))
									{
										Log.Instance.NotifyUser("Please specify Issue Date, Due Date! Pay Date must be left blank!");
										wizardStep--;
										ShowWizardStep();
										return;
									}									
									break;
								case "SZLA":
									if (!dateTimePickerActualPayDeadline.Value.Equals(System.DBNull.Value) || dateTimePickerPayDeadline.Value.Equals(System.DBNull.Value))
									{
										Log.Instance.NotifyUser("Please specify Issue Date, Due Date! Pay Date must be left blank!");
										wizardStep--;
										ShowWizardStep();
										return;
									}									
									break;
								default:
									break;
							}
							
							if (dateTimePickerIssue.Value.Equals(System.DBNull.Value))
							{
								Log.Instance.NotifyUser("Please specify Issue Date!");
								wizardStep--;
								ShowWizardStep();
								return;
							}

						}
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add(this.groupBoxBankAccount);
						panelUpper.Controls.SetChildIndex(groupBoxBankAccount, 0);
						projectSelector.Visible=false;
						pictureBoxWizard.Visible=true;
						if (!comboBoxBankAccount.Visible) 
						{
							if (rtfid=="6")
							{
								wizardStep++;
								ShowWizardStep();
								return;								
							}
							else
							{
								wizardStep--;
								ShowWizardStep();
								return;
							}
						}

						rtfid="9";
						break;
					case 9://Projekt párosítás
						rtfid="3";
						SetPanels(true,false, false,0,0);
						projectSelector.Visible=true;
						pictureBoxWizard.Visible=false;
						splitter1.Enabled=true;
						break;
					case 10://Sorszám megadása
						if (this.projectSelector.SelectedProjectId==null)
						{
							Log.Instance.NotifyUser("Nem választotta ki, hogy a számla melyik projektbe kerüljön! Amennyiben a számlát több projekthez szeretné hozzárendelni, erre a későbbiekben lesz lehetősége.");
							wizardStep--;
							ShowWizardStep();
							return;
						}
						rtfid="5";
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add( this.groupBoxHeader);
						panelUpper.Controls.SetChildIndex(groupBoxHeader, 0);
						projectSelector.Visible=false;
						pictureBoxWizard.Visible=true;
						labelGenSerialNumber.Visible=false;
						textBoxGenSerialNumber.Visible=false;
						labelTitle.Visible=false;
						comboBoxTitle.Visible=false;
						pictureBoxArrowBillTitle.Visible=false;
						textBoxSerialNumber.Visible=true;
						labelSerialNumber.Visible=true;
						pictureBoxArrowSerial.Visible=true;
						buttonNext.Text =Log.Instance.GetClientMessage("Next >");
						break;
					case 11://Megjegyzés megadása
						rtfid="11";
						SetPanels(true,false, true,0,0);
						panelLower.Controls.Add(this.groupBoxRemark);
						panelLower.Controls.SetChildIndex(groupBoxRemark, 0);
						buttonNext.Text=Log.Instance.GetClientMessage("Mentés >");
						break;
					case 12://Végleges mentés
						rtfid="12";
						parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.Save);
						if (DataView.Table.DataSet.HasChanges())
						{
							Log.Instance.NotifyUser("A mentés nem sikerült. Lépjen vissza és javítsa ki a hibát!",new TimeSpan(0,0,0,2));
							wizardStep--;
							ShowWizardStep();
							return;
						}
						SetPanels(true,false, true,2,2);
						panelUpper.Controls.Add(this.groupBoxWhatNext);
						panelUpper.Controls.SetChildIndex(groupBoxWhatNext, 0);
						radioButtonExit.Checked=true;
						buttonBack.Visible=false;
						buttonCancel.Visible=false;
						groupBoxWhatNext.Dock=DockStyle.Fill;
						groupBoxWhatNext.Visible=true;
						break;
				}

				richTextBox.Rtf=ResourceForm.GetString("BillW","Step" + rtfid + ".rtf");
				richTextBox.BackColor = panel.BackColor;

			}
			catch (Exception ex)
			{
				errorretry ++;
				if (errorretry==1) ShowWizardStep();
				else Log.Instance.HandleException(ex);
				errorretry = 0;
			}
		}
		

		/// <summary>
		/// Wizard méretét kezelő eljárás
		/// </summary>
		/// <param name="upper"></param>
		/// <param name="itemlist"></param>
		/// <param name="lower"></param>
		/// <param name="richtextboxPosition">
		/// 0: wizard nagyonyagos
		/// 1: wizard magas
		/// 2: wizard alacsony
		/// </param>
		/// <param name="dockFillPosition">
		/// 0: panel pos 0
		/// 1: panel pos 1
		/// 2: panel pos 2
		/// </param>
		private void SetPanels(bool upper, bool itemlist, bool lower, int richtextboxPosition, int dockFillPosition)
		{
			this.SuspendLayout();
			this.panel.Controls.Clear();
			this.panelUpper.Controls.Clear();
			this.panelLower.Controls.Clear();
			if (richTextBox.Parent!=null)
			{
				richTextBox.Parent.Controls.Remove(richTextBox);
			}
			switch (dockFillPosition) 
			{
				case 0:
					if (!upper)  throw new Exception();
						panelUpper.Dock = DockStyle.Fill;
						panel.Controls.Add(panelUpper);
					break;
				case 1:	
					if (!itemlist) throw new Exception();
						groupBoxItemList.Dock = DockStyle.Fill;
						panel.Controls.Add(groupBoxItemList);
					break;
				case 2:	
					if (!lower) throw new Exception();
						panelLower.Dock  = DockStyle.Fill;
						panel.Controls.Add(panelLower);
					break;
			}
			if (upper && !panel.Controls.Contains(panelUpper))
			{
				panelUpper.Dock =DockStyle.Top;
				panelUpper.Visible = true;
				panel.Controls.Add(panelUpper);
			}
			if (itemlist && !panel.Controls.Contains(groupBoxItemList))
			{
				groupBoxItemList.Dock  = DockStyle.Bottom  ;
				groupBoxItemList.Visible = true;
				panel.Controls.Add(groupBoxItemList);
			}
			if (lower && !panel.Controls.Contains(panelLower))
			{
				panelLower.Dock  = DockStyle.Bottom  ;
				panelLower.Visible = true;
				panel.Controls.Add(panelLower);
			}
			switch (richtextboxPosition) 
			{
				case 0:
					if (!upper) throw new Exception();
					richTextBox.Dock = DockStyle.Fill;
					panelUpper.Controls.Add(richTextBox);
					panelUpper.Controls.SetChildIndex(richTextBox, 0);
					break;
				case 1:
					if (!itemlist) throw new Exception();
					richTextBox.Dock = DockStyle.Fill;
					groupBoxItemList.Controls.Add(richTextBox);
					groupBoxItemList.Controls.SetChildIndex(richTextBox, 0);
					break;
				case 2:
					if (!lower) throw new Exception();
					richTextBox.Dock = DockStyle.Fill;
					panelLower.Controls.Add(richTextBox);
					panelLower.Controls.SetChildIndex(richTextBox, 0);
					break;
			}

			panelButtonBottom.Dock=DockStyle.Bottom;
			panel.Controls.Add(panelButtonBottom);
			this.ResumeLayout();

		}
		private void ResetPanels()
		{
			this.groupBoxItemList.Visible=false;
			richTextBox.Height=panelUpper.Height;
			this.richTextBox.Dock =DockStyle.Fill;
			this.groupBoxWhatNext.Dock=DockStyle.Fill;
		}

		protected override void OnPosition_Changed(object sender, EventArgs e)
		{
			bool visible = projectSelector.Visible;
			base.OnPosition_Changed (sender, e);
			projectSelector.Visible =  visible;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void radioButtonDirection_CheckedChanged(object sender, System.EventArgs e)
		{
			base.radioButtonDirection_CheckedChanged(sender, e);
			richTextBox.BackColor = panel.BackColor;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSFinancialWizardView));
			this.groupBoxBillInfo = new System.Windows.Forms.GroupBox();
			this.panelButton = new System.Windows.Forms.Panel();
			this.groupBoxRemark = new System.Windows.Forms.GroupBox();
			this.pictureBoxWizard = new System.Windows.Forms.PictureBox();
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.pictureBoxArrowLeft = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowSerial = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowBillTitle = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowCurrency = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowBankAccount = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowAmounts = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowStatus = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowRemark = new System.Windows.Forms.PictureBox();
			this.groupBoxWhatNext = new System.Windows.Forms.GroupBox();
			this.radioButtonNewBill = new System.Windows.Forms.RadioButton();
			this.radioButtonCopyBill = new System.Windows.Forms.RadioButton();
			this.radioButtonSplitBill = new System.Windows.Forms.RadioButton();
			this.radioButtonExit = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowDates = new System.Windows.Forms.PictureBox();
			this.pictureBoxArrowPartner = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.buttonShowDesc = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.panel.SuspendLayout();
			this.panelSelector.SuspendLayout();
			this.groupBoxBillInfo.SuspendLayout();
			this.panelUpper.SuspendLayout();
			this.groupBoxBankAccount.SuspendLayout();
			this.panelBankAccount.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.panelDirection.SuspendLayout();
			this.groupBoxHeader.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxDates.SuspendLayout();
			this.panelDates.SuspendLayout();
			this.groupBoxPartner.SuspendLayout();
			this.panelPartner.SuspendLayout();
			this.panelLower.SuspendLayout();
			this.groupBoxAmmounts.SuspendLayout();
			this.panelAmmounts.SuspendLayout();
			this.panelButton.SuspendLayout();
			this.groupBoxRemark.SuspendLayout();
			this.panelRemark.SuspendLayout();
			this.panelStatus2.SuspendLayout();
			this.panelButtonBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowSerial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowBillTitle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowCurrency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowBankAccount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowAmounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowRemark)).BeginInit();
			this.groupBoxWhatNext.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowDates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowPartner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.richTextBox);
			// The wizard's own layout of controls CSFinancialView now keeps elsewhere: the buttons at the
			// bottom, the bank account in its group, the actual deadline among the dates, the status and
			// the unpaid sum in panelStatus2 under the amounts.
			this.panel.Controls.Add(this.panelButtonBottom);
			// The wizard's bottom bar holds only its step buttons.
			this.panelButtonBottom.Controls.Remove(this.buttonPrint);
			this.panelButtonBottom.Controls.Remove(this.buttonAttachedDocuments);
			this.panelButtonBottom.Controls.Remove(this.buttonViewCancel);
			this.panel.Controls.Add(this.groupBoxBillInfo);
			this.panelBankAccount.Controls.Add(this.labelBankAccount);
			this.panelBankAccount.Controls.Add(this.comboBoxBankAccount);
			this.labelBankAccount.Location = new System.Drawing.Point(3, 8);
			this.comboBoxBankAccount.Location = new System.Drawing.Point(80, 5);
			this.comboBoxBankAccount.Size = new System.Drawing.Size(145, 21);
			this.panelDates.Controls.Add(this.labelActualPayDeadline);
			this.panelDates.Controls.Add(this.dateTimePickerActualPayDeadline);
			this.labelActualPayDeadline.Size = new System.Drawing.Size(108, 16);
			this.panelAmmounts.Controls.Add(this.panelStatus2);
			this.panelStatus2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBoxRemark.Controls.Add(this.panelRemark);
			this.groupBoxRemark.Text = "Remark";
			this.groupBoxRemark.Size = new System.Drawing.Size(586, 120);
			this.panelRemark.Dock = System.Windows.Forms.DockStyle.Fill;
			// The view's Add Payment button (Dock Fill) would cover the status the wizard asks for.
			this.panelStatus2.Controls.Remove(this.buttonAddPayment);
			this.panelStatus2.Controls.Add(this.labelStatus);
			this.panelStatus2.Controls.Add(this.comboBoxStatus);
			this.panelStatus2.Controls.Add(this.labelUnpaid);
			this.panelStatus2.Controls.Add(this.textBoxUnpaidGross);
			this.labelStatus.Location = new System.Drawing.Point(4, 3);
			// The view's sizes, scaled again with this designer's, made the label cover the combo's text and the
			// combo reach under buttonPayments: the label fits its text as labelUnpaid, the combo is sized here.
			this.labelStatus.AutoSize = true;
			this.comboBoxStatus.Location = new System.Drawing.Point(91, 0);
			this.comboBoxStatus.Size = new System.Drawing.Size(100, 21);
			this.labelUnpaid.Location = new System.Drawing.Point(4, 30);
			this.textBoxUnpaidGross.Location = new System.Drawing.Point(91, 28);
			this.buttonPayments.Location = new System.Drawing.Point(200, 0);
			this.buttonPayments.Size = new System.Drawing.Size(125, 48);
			this.panel.Controls.SetChildIndex(this.panelButtonBottom, 0);
			this.panel.Controls.SetChildIndex(this.panelUpper, 0);
			this.panel.Controls.SetChildIndex(this.panelLower, 0);
			this.panel.Controls.SetChildIndex(this.groupBoxItemList, 0);
			this.panel.Controls.SetChildIndex(this.groupBoxBillInfo, 0);
			this.panel.Controls.SetChildIndex(this.richTextBox, 0);
			// 
			// panelSelector
			// 
			this.panelSelector.Controls.Add(this.pictureBoxWizard);
			this.panelSelector.Controls.SetChildIndex(this.pictureBoxWizard, 0);
			this.panelSelector.Controls.SetChildIndex(this.projectSelector, 0);
			this.panelSelector.Controls.SetChildIndex(this.buttonSplit, 0);
			this.buttonSplit.Visible = false;
			// 
			// panelUpper
			// 
			this.panelUpper.Controls.Add(this.groupBoxWhatNext);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxPartner, 0);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxHeader, 0);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxDirection, 0);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxBankAccount, 0);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxDates, 0);
			this.panelUpper.Controls.SetChildIndex(this.groupBoxWhatNext, 0);
			// 
			// groupBoxBankAccount
			// 
			this.groupBoxBankAccount.Location = new System.Drawing.Point(318, 153);
			this.groupBoxBankAccount.Size = new System.Drawing.Size(267, 54);
			// 
			// panelBankAccount
			// 
			this.panelBankAccount.Controls.Add(this.pictureBoxArrowBankAccount);
			this.panelBankAccount.Size = new System.Drawing.Size(261, 35);
			this.panelBankAccount.Controls.SetChildIndex(this.pictureBoxArrowBankAccount, 0);
			this.panelBankAccount.Controls.SetChildIndex(this.labelBankAccount, 0);
			this.panelBankAccount.Controls.SetChildIndex(this.comboBoxBankAccount, 0);
			// 
			// comboBoxStatus
			// 
			this.comboBoxStatus.Text = "";
			// 
			// panelDirection
			// 
			this.panelDirection.Controls.Add(this.pictureBox6);
			this.panelDirection.Controls.SetChildIndex(this.pictureBox6, 0);
			this.panelDirection.Controls.SetChildIndex(this.radioButtonOutgoing, 0);
			this.panelDirection.Controls.SetChildIndex(this.radioButtonIncoming, 0);
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Size = new System.Drawing.Size(112, 24);
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Size = new System.Drawing.Size(112, 24);
			// 
			// groupBoxHeader
			// 
			this.groupBoxHeader.Size = new System.Drawing.Size(385, 109);
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.pictureBoxArrowBillTitle);
			this.panelHeader.Controls.Add(this.pictureBoxArrowSerial);
			this.panelHeader.Size = new System.Drawing.Size(379, 90);
			this.panelHeader.Controls.SetChildIndex(this.labelSerialNumber, 0);
			this.panelHeader.Controls.SetChildIndex(this.labelGenSerialNumber, 0);
			this.panelHeader.Controls.SetChildIndex(this.labelTitle, 0);
			this.panelHeader.Controls.SetChildIndex(this.textBoxSerialNumber, 0);
			this.panelHeader.Controls.SetChildIndex(this.textBoxGenSerialNumber, 0);
			this.panelHeader.Controls.SetChildIndex(this.comboBoxTitle, 0);
			this.panelHeader.Controls.SetChildIndex(this.pictureBoxArrowSerial, 0);
			this.panelHeader.Controls.SetChildIndex(this.pictureBoxArrowBillTitle, 0);
			// 
			// comboBoxTitle
			// 
			this.comboBoxTitle.Size = new System.Drawing.Size(261, 21);
			// 
			// textBoxGenSerialNumber
			// 
			this.textBoxGenSerialNumber.Size = new System.Drawing.Size(261, 20);
			// 
			// textBoxSerialNumber
			// 
			this.textBoxSerialNumber.Size = new System.Drawing.Size(233, 20);
			// 
			// groupBoxDates
			// 
			this.groupBoxDates.Size = new System.Drawing.Size(220, 120);
			// 
			// panelDates
			// 
			this.panelDates.Controls.Add(this.pictureBoxArrowDates);
			this.panelDates.Controls.Add(this.pictureBoxArrowLeft);
			this.panelDates.Size = new System.Drawing.Size(214, 101);
			this.panelDates.Controls.SetChildIndex(this.labelFulfillment, 0);
			this.panelDates.Controls.SetChildIndex(this.labelIssue, 0);
			this.panelDates.Controls.SetChildIndex(this.labelPayDeadline, 0);
			this.panelDates.Controls.SetChildIndex(this.labelProjectFulfillment, 0);
			this.panelDates.Controls.SetChildIndex(this.labelActualPayDeadline, 0);
			this.panelDates.Controls.SetChildIndex(this.dateTimePickerFulfillment, 0);
			this.panelDates.Controls.SetChildIndex(this.dateTimePickerIssue, 0);
			this.panelDates.Controls.SetChildIndex(this.dateTimePickerPayDeadline, 0);
			this.panelDates.Controls.SetChildIndex(this.dateTimePickerProjectFulfillment, 0);
			this.panelDates.Controls.SetChildIndex(this.dateTimePickerActualPayDeadline, 0);
			this.panelDates.Controls.SetChildIndex(this.pictureBoxArrowLeft, 0);
			this.panelDates.Controls.SetChildIndex(this.pictureBoxArrowDates, 0);
			// 
			// dateTimePickerActualPayDeadline
			// 
			this.dateTimePickerActualPayDeadline.Location = new System.Drawing.Point(114, 80);
			// 
			// dateTimePickerProjectFulfillment
			// 
			this.dateTimePickerProjectFulfillment.Location = new System.Drawing.Point(114, 120);
			// 
			// dateTimePickerPayDeadline
			// 
			this.dateTimePickerPayDeadline.Location = new System.Drawing.Point(114, 60);
			// 
			// dateTimePickerIssue
			// 
			this.dateTimePickerIssue.Location = new System.Drawing.Point(114, 40);
			// 
			// dateTimePickerFulfillment
			// 
			this.dateTimePickerFulfillment.Location = new System.Drawing.Point(114, 100);
			// 
			// labelActualPayDeadline
			// 
			this.labelActualPayDeadline.Location = new System.Drawing.Point(3, 80);
			// 
			// labelProjectFulfillment
			// 
			this.labelProjectFulfillment.Location = new System.Drawing.Point(4, 120);
			// 
			// labelPayDeadline
			// 
			this.labelPayDeadline.Location = new System.Drawing.Point(3, 60);
			// 
			// labelIssue
			// 
			this.labelIssue.Location = new System.Drawing.Point(3, 40);
			// 
			// labelFulfillment
			// 
			this.labelFulfillment.Location = new System.Drawing.Point(3, 100);
			// 
			// groupBoxPartner
			// 
			this.groupBoxPartner.Location = new System.Drawing.Point(1, 109);
			this.groupBoxPartner.Size = new System.Drawing.Size(396, 103);
			// 
			// panelPartner
			// 
			this.panelPartner.Controls.Add(this.pictureBoxArrowPartner);
			this.panelPartner.Size = new System.Drawing.Size(390, 84);
			this.panelPartner.Controls.SetChildIndex(this.labelPartner, 0);
			this.panelPartner.Controls.SetChildIndex(this.buttonPartnerManager, 0);
			this.panelPartner.Controls.SetChildIndex(this.comboBoxPartner, 0);
			this.panelPartner.Controls.SetChildIndex(this.pictureBoxArrowPartner, 0);
			// 
			// comboBoxPartner
			// 
			this.comboBoxPartner.Size = new System.Drawing.Size(216, 21);
			// 
			// buttonPartnerManager
			// 
			this.buttonPartnerManager.Location = new System.Drawing.Point(325, 4);
			// 
			// panelLower
			// 
			this.panelLower.Location = new System.Drawing.Point(0, 394);
			// 
			// groupBoxAmmounts
			// 
			this.groupBoxAmmounts.Location = new System.Drawing.Point(209, 0);
			this.groupBoxAmmounts.Size = new System.Drawing.Size(377, 201);
			// 
			// panelAmmounts
			// 
			this.panelAmmounts.Controls.Add(this.pictureBoxArrowAmounts);
			this.panelAmmounts.Controls.Add(this.pictureBoxArrowCurrency);
			this.panelAmmounts.Size = new System.Drawing.Size(371, 182);
			this.panelAmmounts.Controls.SetChildIndex(this.panelStatus2, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.labelCurrency, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.labelNetSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.labelTaxPercent, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.labelTaxSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.labelGrossSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.textBoxNetSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.textBoxTaxSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.textBoxGrossSum, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.comboBoxCurrency, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.textBoxTaxPercent, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.buttonCalculate, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.pictureBoxArrowCurrency, 0);
			this.panelAmmounts.Controls.SetChildIndex(this.pictureBoxArrowAmounts, 0);
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.Text = "";


			// comboBoxBankAccount
			this.comboBoxBankAccount.Text = "";

			// 
			// groupBoxItemList
			// 
			this.groupBoxItemList.Size = new System.Drawing.Size(586, 182);
			// 
			// panelRemark
			// 
			this.panelRemark.Controls.Add(this.pictureBoxArrowRemark);
			this.panelRemark.Controls.SetChildIndex(this.textBoxRemark, 0);
			this.panelRemark.Controls.SetChildIndex(this.pictureBoxArrowRemark, 0);
			// 
			// panelStatus2
			// 
			this.panelStatus2.Controls.Add(this.pictureBoxArrowStatus);
			this.panelStatus2.Size = new System.Drawing.Size(371, 54);
			this.panelStatus2.Controls.SetChildIndex(this.textBoxUnpaidGross, 0);
			this.panelStatus2.Controls.SetChildIndex(this.pictureBoxArrowStatus, 0);
			this.panelStatus2.Controls.SetChildIndex(this.comboBoxStatus, 0);
			this.panelStatus2.Controls.SetChildIndex(this.labelUnpaid, 0);
			this.panelStatus2.Controls.SetChildIndex(this.buttonPayments, 0);
			this.panelStatus2.Controls.SetChildIndex(this.labelStatus, 0);
			// 
			// panelButtonBottom
			// 
			this.panelButtonBottom.Controls.Add(this.buttonShowDesc);
            this.panelButtonBottom.Controls.Add(this.buttonCancel);
            this.panelButtonBottom.Controls.Add(this.buttonNext);
			this.panelButtonBottom.Controls.Add(this.buttonBack);
			this.panelButtonBottom.Visible = true;
			this.panelButtonBottom.Controls.SetChildIndex(this.buttonViewDone, 0);
			this.panelButtonBottom.Controls.SetChildIndex(this.buttonBack, 0);
			this.panelButtonBottom.Controls.SetChildIndex(this.buttonNext, 0);
            this.panelButtonBottom.Controls.SetChildIndex(this.buttonCancel, 0);
		    this.panelButtonBottom.Controls.SetChildIndex(this.buttonShowDesc, 0);

			// 
			// buttonViewDone
			// 
			this.buttonViewDone.Visible = false;
			// 
			// pictureBoxWizard
			// 
			this.pictureBoxWizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxWizard.Image = global::Calmelix.Modules.Bill.Properties.Resources._2_invoice;
            this.pictureBoxWizard.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxWizard.Name = "pictureBoxWizard";
			this.pictureBoxWizard.Size = new System.Drawing.Size(290, 623);
			this.pictureBoxWizard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxWizard.TabIndex = 36;
			this.pictureBoxWizard.TabStop = false;
			// 
			// richTextBox
			// 
			this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox.Location = new System.Drawing.Point(0, 0);
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.Size = new System.Drawing.Size(30, 30);
			this.richTextBox.TabIndex = 69;
			this.richTextBox.Text = "richTextBox1";

			// 
			// pictureBoxArrowLeft
			// 
			this.pictureBoxArrowLeft.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pictureBoxArrowLeft.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxArrowLeft.Image")));
			this.pictureBoxArrowLeft.Location = new System.Drawing.Point(248, 32);
			this.pictureBoxArrowLeft.Name = "pictureBoxArrowLeft";
			this.pictureBoxArrowLeft.Size = new System.Drawing.Size(80, 72);
			this.pictureBoxArrowLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowLeft.TabIndex = 18;
			this.pictureBoxArrowLeft.TabStop = false;
			// 
			// pictureBoxArrowSerial
			// 
			this.pictureBoxArrowSerial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxArrowSerial.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowSerial.Location = new System.Drawing.Point(349, 0);
			this.pictureBoxArrowSerial.Name = "pictureBoxArrowSerial";
			this.pictureBoxArrowSerial.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowSerial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowSerial.TabIndex = 19;
			this.pictureBoxArrowSerial.TabStop = false;
			this.pictureBoxArrowSerial.Visible = false;
			// 
			// pictureBoxArrowBillTitle
			// 
			this.pictureBoxArrowBillTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxArrowBillTitle.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_down;
			this.pictureBoxArrowBillTitle.Location = new System.Drawing.Point(350, 36);
			this.pictureBoxArrowBillTitle.Name = "pictureBoxArrowBillTitle";
			this.pictureBoxArrowBillTitle.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowBillTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowBillTitle.TabIndex = 21;
			this.pictureBoxArrowBillTitle.TabStop = false;
			this.pictureBoxArrowBillTitle.Visible = false;
			// 
			// pictureBoxArrowCurrency
			// 
			this.pictureBoxArrowCurrency.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowCurrency.Location = new System.Drawing.Point(232, 3);
			this.pictureBoxArrowCurrency.Name = "pictureBoxArrowCurrency";
			this.pictureBoxArrowCurrency.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowCurrency.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowCurrency.TabIndex = 26;
			this.pictureBoxArrowCurrency.TabStop = false;
			// 
			// pictureBoxArrowBankAccount
			// 
			this.pictureBoxArrowBankAccount.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowBankAccount.Location = new System.Drawing.Point(228, 3);
			this.pictureBoxArrowBankAccount.Name = "pictureBoxArrowBankAccount";
			this.pictureBoxArrowBankAccount.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowBankAccount.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowBankAccount.TabIndex = 27;
			this.pictureBoxArrowBankAccount.TabStop = false;
			// 
			// pictureBox6
			// 
			this.pictureBox6.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBox6.Location = new System.Drawing.Point(153, 9);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new System.Drawing.Size(30, 28);
			this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox6.TabIndex = 19;
			this.pictureBox6.TabStop = false;
			// 
			// pictureBoxArrowAmounts
			// 
			this.pictureBoxArrowAmounts.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowAmounts.Location = new System.Drawing.Point(288, 48);
			this.pictureBoxArrowAmounts.Name = "pictureBoxArrowAmounts";
			this.pictureBoxArrowAmounts.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowAmounts.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowAmounts.TabIndex = 28;
			this.pictureBoxArrowAmounts.TabStop = false;
			// 
			// pictureBoxArrowStatus
			// 
			this.pictureBoxArrowStatus.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowStatus.Location = new System.Drawing.Point(332, 16);
			this.pictureBoxArrowStatus.Name = "pictureBoxArrowStatus";
			this.pictureBoxArrowStatus.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowStatus.TabIndex = 20;
			this.pictureBoxArrowStatus.TabStop = false;
			// 
			// pictureBoxArrowRemark
			// 
			this.pictureBoxArrowRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxArrowRemark.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pictureBoxArrowRemark.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxArrowRemark.Image")));
			this.pictureBoxArrowRemark.Location = new System.Drawing.Point(8068, 5);
			this.pictureBoxArrowRemark.Name = "pictureBoxArrowRemark";
			this.pictureBoxArrowRemark.Size = new System.Drawing.Size(32, 35);
			this.pictureBoxArrowRemark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowRemark.TabIndex = 21;
			this.pictureBoxArrowRemark.TabStop = false;
			// 
			// groupBoxWhatNext
			// 
			this.groupBoxWhatNext.Controls.Add(this.pictureBox5);
			this.groupBoxWhatNext.Controls.Add(this.pictureBox2);
			this.groupBoxWhatNext.Controls.Add(this.pictureBox1);
			this.groupBoxWhatNext.Controls.Add(this.radioButtonExit);
			this.groupBoxWhatNext.Controls.Add(this.radioButtonSplitBill);
			this.groupBoxWhatNext.Controls.Add(this.radioButtonCopyBill);
			this.groupBoxWhatNext.Controls.Add(this.radioButtonNewBill);
			this.groupBoxWhatNext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxWhatNext.Location = new System.Drawing.Point(0, 0);
			this.groupBoxWhatNext.Name = "groupBoxWhatNext";
			this.groupBoxWhatNext.Size = new System.Drawing.Size(586, 212);
			this.groupBoxWhatNext.TabIndex = 70;
			this.groupBoxWhatNext.TabStop = false;
			this.groupBoxWhatNext.Text = "Mit szeretne most tenni?";
			this.groupBoxWhatNext.Visible = false;
			// 
			// radioButtonNewBill
			// 
			this.radioButtonNewBill.Location = new System.Drawing.Point(40, 32);
			this.radioButtonNewBill.Name = "radioButtonNewBill";
			this.radioButtonNewBill.Size = new System.Drawing.Size(224, 24);
			this.radioButtonNewBill.TabIndex = 0;
			this.radioButtonNewBill.Text = "Új számla rögzítése";
			this.radioButtonNewBill.CheckedChanged += new System.EventHandler(this.radioButtonSplitBill_CheckedChanged);
			// 
			// radioButtonCopyBill
			// 
			this.radioButtonCopyBill.Location = new System.Drawing.Point(40, 56);
			this.radioButtonCopyBill.Name = "radioButtonCopyBill";
			this.radioButtonCopyBill.Size = new System.Drawing.Size(320, 24);
			this.radioButtonCopyBill.TabIndex = 1;
			this.radioButtonCopyBill.Text = "Új számla rögzítése az iménti adataival";
			this.radioButtonCopyBill.Visible = false;
			this.radioButtonCopyBill.CheckedChanged += new System.EventHandler(this.radioButtonSplitBill_CheckedChanged);
			// 
			// radioButtonSplitBill
			// 
			this.radioButtonSplitBill.Location = new System.Drawing.Point(40, 80);
			this.radioButtonSplitBill.Name = "radioButtonSplitBill";
			this.radioButtonSplitBill.Size = new System.Drawing.Size(224, 24);
			this.radioButtonSplitBill.TabIndex = 2;
			this.radioButtonSplitBill.Text = "Számla osztása több projektre";
			this.radioButtonSplitBill.Visible = false;
			this.radioButtonSplitBill.CheckedChanged += new System.EventHandler(this.radioButtonSplitBill_CheckedChanged);
			// 
			// radioButtonExit
			// 
			this.radioButtonExit.Location = new System.Drawing.Point(40, 136);
			this.radioButtonExit.Name = "radioButtonExit";
			this.radioButtonExit.Size = new System.Drawing.Size(320, 24);
			this.radioButtonExit.TabIndex = 3;
			this.radioButtonExit.Text = "Kilépés a varázslóból";
			this.radioButtonExit.CheckedChanged += new System.EventHandler(this.radioButtonSplitBill_CheckedChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 35);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(17, 59);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 16);
			this.pictureBox2.TabIndex = 5;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Visible = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Location = new System.Drawing.Point(0, 0);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(100, 50);
			this.pictureBox3.TabIndex = 0;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBoxArrowDates
			// 
			this.pictureBoxArrowDates.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_down;
			this.pictureBoxArrowDates.Location = new System.Drawing.Point(114, 11);
			this.pictureBoxArrowDates.Name = "pictureBoxArrowDates";
			this.pictureBoxArrowDates.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowDates.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowDates.TabIndex = 22;
			this.pictureBoxArrowDates.TabStop = false;
			this.pictureBoxArrowDates.Visible = false;
			// 
			// pictureBoxArrowPartner
			// 
			this.pictureBoxArrowPartner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxArrowPartner.Image = global::Calmelix.Modules.Bill.Properties.Resources.arrow_blue_left;
			this.pictureBoxArrowPartner.Location = new System.Drawing.Point(356, 0);
			this.pictureBoxArrowPartner.Name = "pictureBoxArrowPartner";
			this.pictureBoxArrowPartner.Size = new System.Drawing.Size(30, 28);
			this.pictureBoxArrowPartner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxArrowPartner.TabIndex = 24;
			this.pictureBoxArrowPartner.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
			this.pictureBox5.Location = new System.Drawing.Point(17, 85);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(16, 16);
			this.pictureBox5.TabIndex = 7;
			this.pictureBox5.TabStop = false;
			this.pictureBox5.Visible = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(509, 2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Location = new System.Drawing.Point(405, 2);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(80, 24);
			this.buttonNext.TabIndex = 9;
			this.buttonNext.Text = "Next >";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBack.Location = new System.Drawing.Point(317, 2);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(80, 24);
			this.buttonBack.TabIndex = 8;
			this.buttonBack.Text = "< Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonShowDesc
			// 
			this.buttonShowDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonShowDesc.Location = new System.Drawing.Point(205, 2);
			this.buttonShowDesc.Name = "buttonShowDesc";
			this.buttonShowDesc.Size = new System.Drawing.Size(104, 24);
			this.buttonShowDesc.TabIndex = 11;
			this.buttonShowDesc.Text = "Show Description";
			this.buttonShowDesc.Visible = false;
			// 
			// CSFinancialWizardView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "CSFinancialWizardView";
			this.panel.ResumeLayout(false);
			this.panelSelector.ResumeLayout(false);
			this.groupBoxBillInfo.ResumeLayout(false);
			this.panelUpper.ResumeLayout(false);
			this.groupBoxBankAccount.ResumeLayout(false);
			this.panelBankAccount.ResumeLayout(false);
			this.groupBoxDirection.ResumeLayout(false);
			this.panelDirection.ResumeLayout(false);
			this.groupBoxHeader.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.groupBoxDates.ResumeLayout(false);
			this.panelDates.ResumeLayout(false);
			this.groupBoxPartner.ResumeLayout(false);
			this.panelPartner.ResumeLayout(false);
			this.panelPartner.PerformLayout();
			this.panelLower.ResumeLayout(false);
			this.groupBoxAmmounts.ResumeLayout(false);
			this.panelAmmounts.ResumeLayout(false);
			this.panelAmmounts.PerformLayout();
			this.panelButton.ResumeLayout(false);
			this.groupBoxRemark.ResumeLayout(false);
			this.panelRemark.ResumeLayout(false);
			this.panelRemark.PerformLayout();
			this.panelStatus2.ResumeLayout(false);
			this.panelStatus2.PerformLayout();
			this.panelButtonBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowSerial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowBillTitle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowCurrency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowBankAccount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowAmounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowRemark)).EndInit();
			this.groupBoxWhatNext.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowDates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowPartner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion 

		private void buttonNext_Click(object sender, EventArgs e)
		{
			try
			{
				
				if (wizardStep==12)
				{
					if (radioButtonExit.Checked)
					{
						((Form)parentTabBase).Close();
					}
					if (radioButtonNewBill.Checked)
					{
						wizardStep=0;
						newBillCreated = false;
						newBillByCopy = false;
						ShowWizardStep();
					}
					if (radioButtonCopyBill.Checked)
					{
						wizardStep=0;
						newBillCreated = false;
						newBillByCopy = true;
						ShowWizardStep();
					}
					if (radioButtonSplitBill.Checked)
					{
						buttonSplit_Click(this,new EventArgs());
					}
				}
				else 
				{
					wizardStep++;
					ShowWizardStep();
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void panelButtonBottom_Layout(object sender, LayoutEventArgs e)
		{
			int right = panelButtonBottom.ClientSize.Width - 8;
			foreach (Button button in new Button[] { buttonCancel, buttonNext, buttonBack, buttonShowDesc })
			{
				if (!button.Visible)
					continue;
				button.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				button.Location = new Point(right - button.Width, button.Top);
				right -= button.Width + 8;
			}
		}

		private void buttonBack_Click(object sender, EventArgs e)
		{
			if (wizardStep!=0) wizardStep--;
			ShowWizardStep();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			if (CurrentRow!=null && DataLayer.GetDataRowState(CurrentRow)== DataRowState.Added)
			{ 
				if (Log.Instance.NotifyUser("Az új számla még nincs kész. Biztos benne, hogy kilép?", "Igen", "Nem")!= DialogResult.OK)
					return;
				parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.Delete);
			}
			((Form)parentTabBase).Close();
		}
		private void radioButtonSplitBill_CheckedChanged(object sender, EventArgs e)
		{
			switch (((RadioButton)sender).Name)
			{
				case "radioButtonNewBill":
					buttonNext.Text=Log.Instance.GetClientMessage("Új üres >");
					break;
				case "radioButtonCopyBill":
					buttonNext.Text=Log.Instance.GetClientMessage("Új másolás >");
					break;
				case "radioButtonSplitBill":
					buttonNext.Text=Log.Instance.GetClientMessage("Osztás >");
					break;
				default:
					buttonNext.Text=Log.Instance.GetClientMessage("Kilépés >");
					break;
			}
		}
	}
}
