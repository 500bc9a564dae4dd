/*
 * Keeps, inside a parameter set, a list of line styles (color, pattern, weight) keyed by a plot
 * item type and a chromatogram or spectrum type string, plus a per-instance palette of ten line
 * styles handed out in rotation. A new set stores an empty collection parameter under
 * KeyPlotsColorCollection, fills it with default entries (two fewer in the qual workflow) and
 * builds the palette. A copy takes its parameters from the source through the base class and
 * rebuilds only the palette. Every read and write of the entries goes through GetColorForPlots and
 * SetColorForPlots, which cast the stored collection. ReadXml rewrites loaded type strings into
 * the form the defaults use, and lookup, removal and equality then match those strings exactly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// A parameter set used for specifying the color setting for each plot.
	/// </summary>
	[Serializable]
	public class PSetColorByPlotsCollection : ParameterSet, IPSetColorByPlotsCollection
	{
		#region construction

		/// <summary>
		/// Version of the code.
		/// </summary>
		readonly int m_version;

		/// <summary>
		/// Initializes a new instance of the <see cref="PSetColorByPlotsCollection"/> class.
		/// </summary>
		public PSetColorByPlotsCollection()
		{
			// The collection must be registered under its key before InitializeValues runs,
			// because that method reaches the list only through GetColorForPlots.
			var plotColorCollectionParameter = new CollectionParameter<PSetColorByPlots>();
			SetParameter(KeyPlotsColorCollection, plotColorCollectionParameter);
			plotColorCollectionParameter = GetParameter(KeyPlotsColorCollection) as CollectionParameter<PSetColorByPlots>;

			// Defaults are added only when the collection is still empty.
			InitializeValues();
			// The palette is a plain field rather than a parameter, so it is built here and in the
			// copy constructor.
			AddColorsToList();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PSetColorByPlotsCollection"/> class.
		/// </summary>
		/// <param name="source">The source.</param>
		public PSetColorByPlotsCollection(PSetColorByPlotsCollection source)
			: base(source)
		{
			// The base constructor copies the stored parameters, including the plot entries, but
			// this instance's palette list starts empty and must be filled again; InitializeValues
			// is not needed because the copied collection already holds entries.
			AddColorsToList();
		}

		#endregion construction

		#region Interface IPSetColorByPlotsCollection

		/// <summary>
		/// Gets the color for plots.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public ICoreList<T> GetColorForPlots<T>()
			where T : IPSetColorByPlots
		{
			// Both the getter and the setter reach the list through the stored collection
			// parameter, so the key must have been registered by the constructor.
			var plotColorCollectionParameter = this[KeyPlotsColorCollection] as CollectionParameter<PSetColorByPlots>;

			// The as cast yields null when the stored list does not implement ICoreList of the
			// requested type; within this class it is always called with PSetColorByPlots.
			return plotColorCollectionParameter.Value as ICoreList<T>;
		}

		/// <summary>
		/// Sets the color for plots.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="plotColorCollection">The plot color collection.</param>
		public void SetColorForPlots<T>(ICoreList<T> plotColorCollection)
			where T : IPSetColorByPlots
		{
			var plotColorCollectionParameter = this[KeyPlotsColorCollection] as CollectionParameter<PSetColorByPlots>;

			// The incoming list is stored only as an ICoreList of PSetColorByPlots; any other list
			// type becomes null through the as cast.
			plotColorCollectionParameter.Value = plotColorCollection as ICoreList<PSetColorByPlots>;
		}

        static PSetColorByPlotsCollection()
        {
            // Runs once, before the first instance is built, so every instance made in the same
            // process uses the same workflow decision in InitializeValues.
            s_isQualWorkflow = AppFeatureConfig.IsQual() && !AppFeatureConfig.IsNavigationMode();
        }

		#endregion Interface IPSetColorByPlotsCollection

		#region Implementation

		/// <summary>
		/// Create a new copy.
		/// </summary>
		/// <returns></returns>
		protected override IParameter MakeClone()
		{
			// The copy constructor carries the parameters over through the base class and gives
			// the clone its own palette.
			return new PSetColorByPlotsCollection(this);
		}

		/// <summary>
		/// Read the xml.
		/// </summary>
		/// <param name="reader"></param>
		public override void ReadXml(XmlReader reader)
		{
			// The base reader loads the stored entries first; the loop below then normalizes their
			// type strings.
			base.ReadXml(reader);

			// convert any ChromSpecType strings to the new format for Bioconfirm

			ICoreList<PSetColorByPlots> plots = GetColorForPlots<PSetColorByPlots>();
			// Loaded ChromSpecType strings are passed through the same conversion that
			// InitializeValues applies to the SummedDAMS default, so exact string matches in
			// GetItemColor, RemovePlotColor and Equals line up with the default entries.
			foreach (PSetColorByPlots plot in plots)
			{
				plot.ChromSpecType = CoreUtilities.UpdateStringForBioConfirm(plot.ChromSpecType);
			}
			// Writes the list back through the collection parameter after the in-place edits.
			SetColorForPlots(plots);
		}

		/// <summary>
		/// Create a new copy.
		/// </summary>
		/// <returns></returns>
		public IPSetColorByPlotsCollection Clone()
		{
			return MakeClone() as IPSetColorByPlotsCollection;
		}

		/// <summary>
		/// Check for value equality.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public override bool Equals(IParameter other)
		{
			try
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
				// A parameter that is not an IPSetColorByPlotsCollection becomes null through the
				// as cast, and the typed overload returns false for null.
				return Equals(other as IPSetColorByPlotsCollection);
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
			}
		}

		/// <summary>
		/// Check for value equality.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(IPSetColorByPlotsCollection other)
		{
			try
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
				if (other == null)
					return false;

				ICoreList<PSetColorByPlots> thisPlotColorCollectionParameter = GetColorForPlots<PSetColorByPlots>();
				ICoreList<PSetColorByPlots> otherPlotColorCollectionParameter = other.GetColorForPlots<PSetColorByPlots>();

                // The entry-by-entry comparison runs only when both sets return a list.
                if (thisPlotColorCollectionParameter != null && otherPlotColorCollectionParameter != null)
                {
                    // Equal counts are checked first; after that, every entry of this list must
                    // find a partner in the other list.
                    if (thisPlotColorCollectionParameter.Count != otherPlotColorCollectionParameter.Count)
                        return false;

                    var rightCount = false;
                    for (int i = 0; i < thisPlotColorCollectionParameter.Count; i++)
                    {
                        rightCount = false;
                        // Matching ignores list order: entry i pairs with the first entry of the
                        // other list that has the same PlotItemType and ChromSpecType. For
                        // example, [MS/Tic, Spectrum/Peak] and [Spectrum/Peak, MS/Tic] with the
                        // same styles compare equal.
                        for (int j = 0; j < otherPlotColorCollectionParameter.Count; j++)
                        {
                            if ((thisPlotColorCollectionParameter[i].PlotItemType ==
                                 otherPlotColorCollectionParameter[j].PlotItemType) &&
                                ((thisPlotColorCollectionParameter[i].ChromSpecType) ==
                                 (otherPlotColorCollectionParameter[j].ChromSpecType)))
                            {
                                rightCount = true;
                                var thisPlotColor = thisPlotColorCollectionParameter[i].PlotLineDefinition;
                                var otherPlotColor = otherPlotColorCollectionParameter[j].PlotLineDefinition;
                                // Once a pair is found, only color, pattern and weight decide
                                // equality; the first difference ends the comparison with false.
                                if (thisPlotColor.Color != otherPlotColor.Color)
                                    return false;
                                if (thisPlotColor.Pattern != otherPlotColor.Pattern)
                                    return false;
                                if (thisPlotColor.Weight != otherPlotColor.Weight)
                                    return false;
                                // Stops at the first partner, so other entries with the same pair
                                // in the other list are never checked.
                                break;
                            }
                        }
                        // An entry with no partner of the same item type and type string makes the
                        // sets unequal.
                        if (!rightCount)
                            return false;
                    }
                }
				return true;
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
			}
		}

		/// <summary>
		/// Gets the next key.
		/// </summary>
		/// <returns></returns>
		int GetNextKey()
		{
			// Pre-increment, so the first key handed out is 1; a copied set restarts from 0
			// because this field is not copied.
			m_EventKey++;
			return m_EventKey;
		}

		#endregion Implementation

		#region Value key support

		/// <summary>
		/// Value change handler for parameters.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void plotColor_ValueChangedEvent(object sender, ValueChangeEventArgs args)
		{
			// Re-raises any change to a subscribed entry as a change of this whole set.
			RaiseValueChangeEvent();
		}

		/// <summary>
		/// Initialize to default values.
		/// </summary>
		private void InitializeValues()
		{
			ICoreList<PSetColorByPlots> plotColorCollectionParameter = GetColorForPlots<PSetColorByPlots>();
			
			// Defaults are added only to an empty list, so entries already present are never
			// overwritten or duplicated.
			if (plotColorCollectionParameter.Count == 0)
			{
				PSetColorByPlots plotColor;
                // In the qual workflow the two summed MS entries are left out, giving 8 defaults
                // instead of 10.
                if (!s_isQualWorkflow)
                {
                    plotColor = new PSetColorByPlots();
                    plotColor.PlotItemType = ItemType.MS;
                    plotColor.ChromSpecType = BaseUtilities.GetEnumString(ChromType.SummedMS, true);
                    plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
                    plotColorCollectionParameter.Add(plotColor);

                    plotColor = new PSetColorByPlots();
                    plotColor.PlotItemType = ItemType.MS;
                    // This type string goes through the same conversion as strings loaded in
                    // ReadXml, so both routes give the same text.
                    plotColor.ChromSpecType = CoreUtilities.UpdateStringForBioConfirm(BaseUtilities.GetEnumString(ChromType.SummedDAMS, true));
                    plotColor.PlotLineDefinition = new LineDefinition(Color.Green, LinePattern.Dashed, 1);
                    plotColorCollectionParameter.Add(plotColor);
                }

				// The remaining eight defaults are added in every workflow: one MS entry for Tic
				// and seven spectrum entries.
				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.MS;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(ChromType.Tic, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.Profile, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.Peak, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Brown, LinePattern.Solid, 2);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.Simulated, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.QLibrary, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.QReference, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Brown, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.Avg, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1);
				plotColorCollectionParameter.Add(plotColor);

				plotColor = new PSetColorByPlots();
				plotColor.PlotItemType = ItemType.Spectrum;
				plotColor.ChromSpecType = BaseUtilities.GetEnumString(SpecType.QMatch, true);
				plotColor.PlotLineDefinition = new LineDefinition(Color.Black, LinePattern.Solid, 1.0);
				plotColorCollectionParameter.Add(plotColor);
			}
		}

		/// <summary>
		/// Add several colors to the plot so that we can cycle through them when needed.
		/// </summary>
		private void AddColorsToList()
		{
			// Cleared first so that a repeated call leaves exactly ten entries rather than adding
			// another ten.
			m_lineDefinitionList.Clear();

			ILineDefinition lineDefinition;

			lineDefinition = new LineDefinition(Color.Sienna, LinePattern.Solid, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.Goldenrod, LinePattern.Dotted, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.DeepPink, LinePattern.Dashed, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.MediumBlue, LinePattern.DotDash, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.Purple, LinePattern.DoubleDotDash, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.Brown, LinePattern.Solid, 2);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.DarkOliveGreen, LinePattern.Solid, 3);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.DodgerBlue, LinePattern.Solid, 4);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.DarkOrange, LinePattern.DoubleDotDash, 1);
			m_lineDefinitionList.Add(lineDefinition);

			lineDefinition = new LineDefinition(Color.Fuchsia, LinePattern.Dashed, 1);
			m_lineDefinitionList.Add(lineDefinition);
		}

		/// <summary>
		/// Add new plot color settings to the collection
		/// </summary>
		/// <param name="psetNewPlotColor"></param>
		public void AddNewPlotColor(PSetColorByPlots psetNewPlotColor)
		{
			ICoreList<PSetColorByPlots> plotColorCollectionParameter = GetColorForPlots<PSetColorByPlots>();

			// A null argument is replaced by a new entry with default settings, so an entry is
			// always added.
			if (psetNewPlotColor == null)
				psetNewPlotColor = new PSetColorByPlots();

			// The key comes from the per-instance counter, so keys run 1, 2, 3 and so on for
			// entries added to this set.
			psetNewPlotColor.UsageKey = GetNextKey().ToString(CultureInfo.CurrentUICulture);
			// Subscribed before adding, so later edits to the entry raise a change on this set;
			// RemovePlotColor detaches the handler again.
			psetNewPlotColor.ValueChangedEvent += plotColor_ValueChangedEvent;
			plotColorCollectionParameter.Add(psetNewPlotColor);
		}

		/// <summary>
		/// Remove plot color from the color list.
		/// </summary>
		/// <param name="typeToRemove"></param>
		/// <param name="itemType"></param>
		public bool RemovePlotColor(string typeToRemove, ItemType itemType)
		{
			ICoreList<PSetColorByPlots> plotColorCollectionParameter = GetColorForPlots<PSetColorByPlots>();
			for (int i = 0; i < plotColorCollectionParameter.Count; i++)
			{
				// The type string comparison is ordinal and case-sensitive, and both the string
				// and the item type must match; only the first match is removed.
				if ((plotColorCollectionParameter[i].ChromSpecType.Equals(typeToRemove)) &&
					plotColorCollectionParameter[i].PlotItemType == itemType)
				{
					// The handler is detached before removal so the removed entry no longer raises
					// changes on this set.
					plotColorCollectionParameter[i].ValueChangedEvent -= plotColor_ValueChangedEvent;
					plotColorCollectionParameter.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Get line color for selected itemtype.
		/// </summary>
		/// <param name="itemType"></param>
		/// <param name="lineDef"></param>
		/// <returns></returns>
		public bool GetItemColor(string itemType, out ILineDefinition lineDef)
		{
			ICoreList<PSetColorByPlots> plotColorCollectionParameter = GetColorForPlots<PSetColorByPlots>();
			// The out parameter must be assigned even when nothing matches, in which case the
			// method returns false with null.
			lineDef = null;
			foreach (PSetColorByPlots ty in plotColorCollectionParameter)
			{
				// Compares the argument with ChromSpecType only, ordinally and case-sensitively,
				// ignoring PlotItemType; the first entry in list order that matches supplies the
				// line definition.
				if (itemType.Equals(ty.ChromSpecType))
				{
					lineDef = ty.PlotLineDefinition;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Get the next color line definition from the list.
		/// </summary>
		/// <returns></returns>
		public ILineDefinition GetNextColor()
		{
			// The index wraps to the start once it passes the end. For example, with ten entries,
			// a call at index 9 returns the tenth style and leaves 10, and the next call resets to
			// 0 and returns the first.
			if (m_colorIndex >= m_lineDefinitionList.Count)
				m_colorIndex = 0;

			// Post-increment returns the current slot and moves the shared index on for the next
			// caller.
			return m_lineDefinitionList[m_colorIndex++];
		}

		/// <summary>
		/// The per-instance palette used by GetNextColor; it is refilled by AddColorsToList in both
		/// constructors.
		/// </summary>
		private readonly List<ILineDefinition> m_lineDefinitionList = new List<ILineDefinition>();
		/// <summary>
		/// Counter behind the usage keys given out by GetNextKey.
		/// </summary>
		int m_EventKey;
		/// <summary>
		/// Controls whether the Equals methods write their start and finish trace lines.
		/// </summary>
		static readonly TraceSwitch ts = new TraceSwitch("PSetColorByPlotsCollection", "PSetColorByPlotsCollection debugging");

		public static readonly string KeyPlotsColorCollection = "PlotsColorCollection";
		/// <summary>
		/// Static, so every instance moves one shared rotation position even though each has its
		/// own palette list.
		/// </summary>
		private static int m_colorIndex = 0;
        /// <summary>
        /// Set once by the static constructor and read by InitializeValues.
        /// </summary>
        private static bool s_isQualWorkflow;

		#endregion Value key support
	}
}
