/*
 * Builds one tab page that lists the grid indicators of a single indicator group, with each row's
 * checkbox tied to whether that indicator is visible in the grid. The constructor adds the list
 * view to the page, then sets the page's caption, icon, help and layout from the group and from a
 * placeholder page, then fills the list from the view's grid. RefreshView filters the grid's
 * indicators and checks the rows whose indicators are visible. The ItemCheck handler freezes rows
 * whose indicator is already visible, and the ItemChecked handler writes the new check state back
 * to the indicator. OnVisible and RefreshView both run EnsureCheckboxesSaved over the current
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VPModel;
using VPUI;
using VPHelper.Properties;
using Singletons;

namespace CyriRa
{
	// A tab page for showing the data in a single tab item.
	public class TabGridIndicator : TabPage
	{
		/// <summary>
		/// Source of the listed grid indicators, and of the contract whose extended-hours flags
		/// decide whether four-price rows appear.
		/// </summary>
		readonly VPModel.View m_view;
		/// <summary>
		/// Chooses which indicators are listed, and which caption, icon, help keyword and enable
		/// setting the page uses.
		/// </summary>
		readonly EIndicatorGroupType m_indicatorGroupType;
		HelpProvider m_help;
		/// <summary>
		/// Page whose control keyed "listViewPlaceholder" supplies the list's anchor, location,
		/// size and column width; the page must contain that control, or InitializeForm throws when
		/// it reads the control's properties.
		/// </summary>
		TabPage m_placeholderPage;
		ListView m_indicatorList = new ListView();
		ColumnHeader m_indicatorColumnHeader = new ColumnHeader();
		
		public TabGridIndicator( VPModel.View view, EIndicatorGroupType indicatorGroupType, HelpProvider helpProvider, TabPage placeholderPage )
		{
			m_view = view;
			m_indicatorGroupType = indicatorGroupType;
			m_help = helpProvider;
			m_placeholderPage = placeholderPage;

			// Order matters here: the list joins the page first, InitializeForm attaches the check
			// handlers, and only then does RefreshView set check states, so those assignments go
			// through OnItemCheck and OnItemChecked whenever the list raises them.
			InitializeHiddenModelControls();
			InitializeForm();
			RefreshView();
		}

		// Call this when the view becomes visible after having been hidden.
		public void OnVisible()
		{
			// Each call appends one more subitem holding the indicator's name to every row tagged
			// with a GridIndicator.
			EnsureCheckboxesSaved();
		}
		
		// Update the view from the model.
		void RefreshView()
		{
			// Rebuilds from scratch, so rows for indicators that no longer pass the filters
			// disappear on each refresh.
			m_indicatorList.Items.Clear();
			
			int checkedIndicatorCount = 0;
			
			// Loop through indicators and add them to the list view.
			foreach ( GridIndicator gridIndicator in m_view.Grid.GridIndicators.Values )
			{
				// A row appears only if every nested test passes: the indicator is valid; its
				// abbreviation is not HACK_PN_NONE_STRING plus " 4"; it is not a recommended open
				// or close; it is in this tab's group; it is allowed; a four-price open or close
				// also needs the contract to have that extended-hours session; and it is either
				// one of the listed types or has an attribute definition.
				if ( gridIndicator.Indicator.IsValid )
				{
					if ( !String.Equals( gridIndicator.Indicator.Abbreviation, GridIndicatorText.HACK_PN_NONE_STRING + " 4" ) )
					{
						if ( gridIndicator.Indicator.IndicatorType != EIndicatorType.RecommendedOpen &&
							gridIndicator.Indicator.IndicatorType != EIndicatorType.RecommendedClose )
						{
							if ( gridIndicator.Indicator.GroupType == m_indicatorGroupType )
							{
								if ( gridIndicator.Indicator.IsAllowed )
								{
									if ( gridIndicator.Indicator.IndicatorType != EIndicatorType.FourPriceOpen || m_view.Contract.HasExtendedHoursOpen )
									{
										if ( gridIndicator.Indicator.IndicatorType != EIndicatorType.FourPriceClose || m_view.Contract.HasExtendedHoursClose )
										{
											if ( gridIndicator.Indicator.IndicatorType == EIndicatorType.Volume ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.TradeStatistic ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.PriceChange ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.VolumeTop ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.FourPriceOpen ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.FourPriceClose ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.VolumeWindow ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.Price ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.Percent ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.OnBalanceVolume ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.OpenInterest ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.OpenInterestChange ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.CumulativeVolume ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.Attribute ||
												gridIndicator.Indicator.IndicatorType == EIndicatorType.AttributeChange ||
												gridIndicator.AttributeDefinition != null )
											{
												String description;
												// The two next-day price abbreviations get fixed
												// descriptions; every other row uses the indicator
												// name with line breaks turned into spaces, so the
												// text stays on one list line.
												if ( String.Equals( gridIndicator.Indicator.Abbreviation, UiResources.CyriRaPNextDayHigh ) )
												{
													description = GridIndicatorText.HACK_PRICE_NEXTDAY_HIGH; 
												}
												else if ( String.Equals( gridIndicator.Indicator.Abbreviation, UiResources.CyriRaPNextDayLow ) )
												{
													description = GridIndicatorText.HACK_PRICE_NEXTDAY_LOW;
												}
												else
												{
													description = gridIndicator.Indicator.Name.Replace( '\n', ' ' );
												}
												ListViewItem item = m_indicatorList.Items.Add( description );
												item.SubItems.Add( gridIndicator.Name );
												// The handlers and EnsureCheckboxesSaved find the
												// indicator through this tag, so every row must
												// carry a GridIndicator.
												item.Tag = gridIndicator;
												if ( gridIndicator.IsVisible )
												{
													item.Checked = true;
													++checkedIndicatorCount;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			EnsureCheckboxesSaved();

			// Auto check the first item unless every item is checked.
			if ( m_indicatorList.Items.Count > 0 )
			{
				// Example: three rows with one checked gives 1 != 3, so row 0 gets checked; with
				// all three checked, nothing changes. If row 0's indicator is not yet visible,
				// checking the row can make it visible through OnItemChecked.
				if ( checkedIndicatorCount != m_indicatorList.Items.Count )
				{
					m_indicatorList.Items[ 0 ].Checked = true;
				}
			}
		}
		
		bool IsIndicatorChecked( EIndicatorGroupType type )
		{
			// Groups without a setting here, such as Basic and Volumes, default to true, so their
			// list is always enabled.
			bool showCheckbox = true;
			switch ( type )
			{
				case EIndicatorGroupType.Problems:
					showCheckbox = LayoutSuspender.ShowQuestionableCheckbox;
					break;
				case EIndicatorGroupType.Recommendations:
					showCheckbox = LayoutSuspender.ShowRecommendationsCheckbox;
					break;
				case EIndicatorGroupType.Alias:
					showCheckbox = LayoutSuspender.ShowAliasCheckbox;
					break;
				case EIndicatorGroupType.PriceNextDay:
					showCheckbox = LayoutSuspender.ShowPriceNextDayCheckbox;
					break;
				case EIndicatorGroupType.Attributes:
					showCheckbox = LayoutSuspender.ShowAttributesCheckbox;
					break;
				default:
					break;
			}
			return ( showCheckbox );
		}
		#region Windows Form Designer generated code

		void InitializeForm()
		{
			// When the group's LayoutSuspender setting is false, the rows still show but the user
			// can't toggle them.
			m_indicatorList.Enabled = IsIndicatorChecked( m_indicatorGroupType );

			switch ( m_indicatorGroupType )
			{
				case EIndicatorGroupType.Basic:
					this.Text = UiResources.CyriRaPPrices;
					this.ImageIndex = 4;
					this.ToolTipText = UiResources.CyriRaPPriceIndicators;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFViewGrid );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.Volumes:
					this.Text = UiResources.CyriRaPVolumes;
					this.ImageIndex = 5;
					this.ToolTipText = UiResources.CyriRaPVolumeIndicators;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFViewGrid );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.Problems:
					this.Text = UiResources.CyriRaPProblem;
					this.ImageIndex = 6;
					this.ToolTipText = UiResources.CyriRaPQuestionableData;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFQuestionableData );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.Recommendations:
					this.Text = UiResources.CyriRaPRecommendation;
					this.ImageIndex = 7;
					this.ToolTipText = UiResources.CyriRaPRecommendation;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFQuestionableData );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.Alias:
					this.Text = UiResources.CyriRaPAliase;
					this.ImageIndex = 8;
					this.ToolTipText = UiResources.CyriRaPAliase;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFQuestionableData );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.PriceNextDay:
					this.Text = UiResources.CyriRaPPriceNextDay;
					this.ImageIndex = 9;
					this.ToolTipText = UiResources.CyriRaPPriceNextDay;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFQuestionableData );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;
				case EIndicatorGroupType.Attributes:
					this.Text = UiResources.CyriRaPAttribut;
					this.ImageIndex = 10;
					this.ToolTipText = UiResources.CyriRaPAttribut;
					m_help.SetHelpKeyword( this, VPHelper.Properties.Resources.RFViewAttributs );
					m_help.SetHelpNavigator( this, HelpNavigator.KeywordIndex );
					break;

				// Any group not listed above leaves the page's text, image, tooltip and help
				// unset.
				default:
					break;
			}

			this.Location = new Point( 4, 22 );
			this.Size = new Size( 608, 387 );
			this.Visible = true;
			// 
			// m_indicatorList
			// 
			this.m_indicatorList.CheckBoxes = true;
			this.m_indicatorList.Columns.AddRange( new ColumnHeader[] {
																		  this.m_indicatorColumnHeader} );
			this.m_indicatorList.FullRowSelect = true;
			this.m_indicatorList.GridLines = false;
			this.m_indicatorList.Location = new Point( 14, 18 );
			this.m_indicatorList.Name = "m_indicatorList";
			this.m_indicatorList.Size = new Size( 386, 332 );
			this.m_indicatorList.Sorting = SortOrder.Ascending;
			this.m_indicatorList.TabIndex = 0;
			this.m_indicatorList.UseCompatibleStateImageBehavior = false;
			this.m_indicatorList.View = System.Windows.Forms.View.Details;
			this.m_indicatorList.ItemCheck += new ItemCheckEventHandler( this.OnItemCheck );
			this.m_indicatorList.ItemChecked += new ItemCheckedEventHandler( this.OnItemChecked );
			this.m_indicatorList.Resize += new EventHandler( this.AdjustWidthIfDetails );
			// These three assignments replace the fixed location and size set above, so the list
			// follows the placeholder's layout.
			this.m_indicatorList.Anchor = m_placeholderPage.Controls[ "listViewPlaceholder" ].Anchor;
			this.m_indicatorList.Location = m_placeholderPage.Controls[ "listViewPlaceholder" ].Location;
			this.m_indicatorList.Size = m_placeholderPage.Controls[ "listViewPlaceholder" ].Size;
			this.m_indicatorColumnHeader.Text = UiResources.CyriRaPIndicator;
			// Example: a placeholder 400 pixels wide gives a 395-pixel column;
			// AdjustWidthIfDetails later resets the column to 402 on any resize.
			this.m_indicatorColumnHeader.Width = m_placeholderPage.Controls[ "listViewPlaceholder" ].Width - 5;
		}
		#endregion
		#region model controls hidden in the view

		void InitializeHiddenModelControls()
		{
			// The list is added here empty and unconfigured; InitializeForm sets its properties
			// afterward.
			this.Controls.AddRange( new Control[] { this.m_indicatorList } );
		}
		#endregion
		#region events

		void AdjustWidthIfDetails( object sender, EventArgs e )
		{
			try
			{
				// The width is fixed and does not depend on the list's new size.
				m_indicatorColumnHeader.Width = 402;
			}
			catch ( Exception x )
			{
				// Any failure goes to UI.ShowError with the form hosting this page, rather than
				// escaping the event handler.
				UI.ShowError( this.FindForm(), x );
			}
		}
		void EnsureCheckboxesSaved()
		{
			m_indicatorList.BeginUpdate();
			foreach ( ListViewItem item in m_indicatorList.Items )
			{
				GridIndicator gridIndicator = item.Tag as GridIndicator;
				if ( gridIndicator != null )
				{
					// This appends rather than replaces, so the name subitem added in RefreshView
					// gets another copy on each call; BeginUpdate and EndUpdate hold off redrawing
					// until the loop ends.
					item.SubItems.Add( gridIndicator.Name );
				}
			}
			m_indicatorList.EndUpdate();
		}

		#region checkboxes

		// Keep the check state of an indicator that the view already shows.
		void OnItemCheck( object sender, ItemCheckEventArgs e )
		{
			// When the indicator is already visible, the requested state is replaced by the
			// current one, so that row's box can't change through the list.
			if ( ( m_indicatorList.Items[ e.Index ].Tag as GridIndicator ).IsVisible )
			{
				e.NewValue = e.CurrentValue;
			}
		}

		// Adjust whether the view and grid show the appropriate item, but only when it's safe to do so.
		void OnItemChecked( object sender, ItemCheckedEventArgs e )
		{
			// Writes the new check state straight to the indicator's IsVisible; combined with
			// OnItemCheck, this means a row can turn its indicator on, but a visible indicator
			// stays on through the list.
			try
			{
				( e.Item.Tag as GridIndicator ).IsVisible = e.Item.Checked;
			}
			catch ( Exception x )
			{
				UI.ShowError( this.FindForm(), x );
			}
		}
		#endregion
		#endregion
	}
}
