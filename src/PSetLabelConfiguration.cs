using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds the label settings: whether to show the item number, whether to show one or all
    /// selected attributes, and their order.
    /// </summary>
    [Serializable]
    public class PSetLabelConfiguration : ParameterSet, IPSetLabelConfiguration
    {
        /// <summary>
        /// Used to keep track of defaults vs versions
        /// It is important that newly-added parameters have appropriate default values for old-version experiment files
        /// </summary>
        private readonly int m_version = 0;

        private static readonly TraceSwitch ts = new TraceSwitch("PSetLabelConfiguration", "PSetLabelConfiguration debugging");

        public static readonly string KeyIncludeItemID = "IncludeItemID";
        public static readonly string KeyUseAllAvailableLabels = "UseAllAvailableLabels";
        public static readonly string KeySelectedLabels = "SelectedLabels";

        /// <summary>
        /// Read once per process, so every instance created afterwards gets the same default
        /// attribute list.
        /// </summary>
        private static bool s_IsBioconfirm = AppFeatureConfig.IsBioconfirm(); 
        
        public PSetLabelConfiguration()
        {
            BoolParameter b = new BoolParameter(true);
            // The parameter is read back after SetParameter and the values are set on the stored
            // object, so the stored parameter is the one that gets configured.
            SetParameter(KeyIncludeItemID, b);
            b = GetParameter(KeyIncludeItemID) as BoolParameter;
            b.Value = true;
            b.DefaultValue = true;
            b.DisplayName = Resources.PSetLabelConfiguration_CpdNumberDisplay;

            b = new BoolParameter(true);
            SetParameter(KeyUseAllAvailableLabels, b);
            b = GetParameter(KeyUseAllAvailableLabels) as BoolParameter;
            b.Value = true;
            b.DefaultValue = true;
            
            ResultAttributeListParameter rp = new ResultAttributeListParameter();
            SetParameter(KeySelectedLabels, rp);
            rp = GetParameter(KeySelectedLabels) as ResultAttributeListParameter;

            ICoreList<ResultAttribute> includeList = new CoreList<ResultAttribute>();
            // The default attribute list depends on the application flavour.
            if(s_IsBioconfirm)
            {
                includeList.Add(ResultAttribute.GenelynxName);
                includeList.Add(ResultAttribute.GenelynxSequenceName);
                includeList.Add(ResultAttribute.GenelynxAccession);
            }
            else
            {
                includeList.Add(ResultAttribute.Source);
                includeList.Add(ResultAttribute.ARID);
                includeList.Add(ResultAttribute.GenelynxName);
                includeList.Add(ResultAttribute.RT);
            }
            // Value and DefaultValue are given separate list instances holding the same
            // attributes.
            rp.Value = includeList;
            rp.DefaultValue = includeList.Clone();
            rp.DisplayName = Resources.PSetLabelConfiguration_Selected;
            UpdateReportableFlags();
        }

        public PSetLabelConfiguration(PSetLabelConfiguration source)
            : base(source)
        {
            // Runs after the base copy so that a copied set again marks all three parameters as
            // reportable.
            UpdateReportableFlags();
        }

        protected override IParameter MakeClone()
        {
            PSetLabelConfiguration clone = new PSetLabelConfiguration(this);
            return clone;
        }

        public override bool Validate()
        {
            lock (this)
            {
                bool isValid = base.Validate();
                base.IsValid = isValid;

                // The flags are reapplied after validation so that all three parameters stay
                // reportable.
                UpdateReportableFlags();
                return isValid;
            }
        }

        /// <summary>
        /// Keep these parameters visible in report file
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyIncludeItemID].IsReportable = true;
            this[KeyUseAllAvailableLabels].IsReportable = true;
            this[KeySelectedLabels].IsReportable = true;
        }

        #region ICopyParameterSet
        public IPSetLabelConfiguration Clone()
        {
            IParameter copy = MakeClone();
            return copy as PSetLabelConfiguration;
        }
        /// <summary>
        /// Returns true if this and other contain the same values in their named parameters, false otherwise.
        /// Unlike Equals(this,other), this enforces that the other object is also an IPSetLabelConfiguration.
        /// </summary>
        /// <param name="other">Other parameter set to compare to this</param>
        /// <returns>True if other has identical values to this, false otherwise</returns>
        public bool Equals(IPSetLabelConfiguration other)
        {
            return base.Equals(other);
        }
        #endregion

        #region IPSetLabelConfiguration_

        public bool IncludeItemID
        {
            get
            {
                IBoolParameter parameter = this[KeyIncludeItemID] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyIncludeItemID] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public bool UseAllAvailableLabels
        {
            get
            {
                IBoolParameter parameter = this[KeyUseAllAvailableLabels] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyUseAllAvailableLabels] as IBoolParameter;
                parameter.Value = value;
            }
        }

        public ICoreList<ResultAttribute> SelectedLabels
        {
            get
            {
                IResultAttributeListParameter parameter = this[KeySelectedLabels] as IResultAttributeListParameter;
                return parameter.Value;
            }
            set
            {
                IResultAttributeListParameter parameter = this[KeySelectedLabels] as IResultAttributeListParameter;
                parameter.Value = value;
            }
        }

        public void ClearList()
        {
            lock (this)
            {
                try
                {
                    // Clears the stored list in place, because SelectedLabels returns the
                    // parameter's own list.
                    SelectedLabels.Clear();
                    RaiseValueChangeEvent();
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        public long ListCount
        {
            get
            {
                return SelectedLabels.Count;
            }
        }

        /// <summary>
        /// Add an element to the end of the list associated with this IList,
        /// and notify observers that the ParameterChanged event should happen.
        /// </summary>
        /// <param name="value">Value to append.</param>
        /// <exception cref="ArgumentNullException">If the value is null.</exception>
        public void Append(ResultAttribute value)
        {
            lock (this)
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    // An attribute with an empty name is rejected before the list is changed.
                    if (value.ToString().Equals(string.Empty))
                        throw new ArgumentNullException("value");
                    // Get the list out of this parameterset!!!!
                    SelectedLabels.Add(value);
                    RaiseValueChangeEvent();
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        public ResultAttribute GetResultAttribute(int orderIndex)
        {
            lock (this)
            {
                try
                {
                    // A negative index passes this test and goes on to the list indexer.
                    if (orderIndex < SelectedLabels.Count)
                    {
                        return SelectedLabels[orderIndex];
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                    }
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        /// <summary>
        /// Remove the value at the index and notify observers that the ParameterChanged event should happen.
        /// Throws an exception if the index is out of bounds.
        /// Does not throw the exception if the list just happens to be empty.
        /// </summary>
        /// <param name="orderIndex"></param>
        public bool RemoveByIndex(int orderIndex)
        {
            lock (this)
            {
                try
                {
                    bool isSuccess = false;
                    // On an empty list, any index returns false without throwing.
                    if (SelectedLabels.Count > 0)
                    {
                        if (orderIndex < SelectedLabels.Count)
                        {
                            //Scoot over the ones after orderIndex
                            int i;
                            // Shifts later items down one place, so the last position ends up
                            // holding a duplicate. For example, removing index 1 from A,B,C gives
                            // A,C,C.
                            for (i = orderIndex; i < SelectedLabels.Count - 1; i++)
                            {
                                SelectedLabels[i] = SelectedLabels[i + 1];
                            }
                            //Overwrite last value
                            ResultAttribute ra = SelectedLabels[i];
                            // Remove deletes the first match by value, so when the same attribute
                            // appears twice the earlier copy is removed instead of the trailing
                            // duplicate.
                            SelectedLabels.Remove(ra);
                            isSuccess = true;
                            RaiseValueChangeEvent();
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                        }
                    }
                    return isSuccess;
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        /// <summary>
        /// Move the ResultAttribute at index up one place to index-1 by swapping
        /// with the ResultAttribute currently at index-1
        /// </summary>
        /// <param name="orderIndex">Index of the ResultAttribute to move up</param>
        public void MoveUp(int orderIndex)
        {
            lock (this)
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    if ((orderIndex >= 0) && (orderIndex < SelectedLabels.Count))
                    {
                        // Index 0 is already at the top, so nothing changes and no event is
                        // raised.
                        if (orderIndex > 0)
                        {
                            ResultAttribute ra = SelectedLabels[orderIndex - 1];
                            SelectedLabels[orderIndex - 1] = SelectedLabels[orderIndex];
                            SelectedLabels[orderIndex] = ra;
                            RaiseValueChangeEvent();
                        }
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                    }
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }

        /// <summary>
        /// Move the ResultAttribute at index down one place to index+1 by swapping
        /// with the ResultAttribute currently at index+1
        /// </summary>
        /// <param name="orderIndex">Index of the ResultAttribute to move down</param>
        public void MoveDown(int orderIndex)
        {
            lock (this)
            {
                try
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                    if ((orderIndex >= 0) && (orderIndex < SelectedLabels.Count))
                    {
                        // The last index cannot move down, so nothing changes and no event is
                        // raised.
                        if (orderIndex < SelectedLabels.Count - 1)
                        {
                            ResultAttribute ra = SelectedLabels[orderIndex + 1];
                            SelectedLabels[orderIndex + 1] = SelectedLabels[orderIndex];
                            SelectedLabels[orderIndex] = ra;
                            RaiseValueChangeEvent();
                        }
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                    }
                }
                finally
                {
                    Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
                }
            }
        }
        #endregion // ICopyParameterSet

        /// <summary>
        /// Outputs the CpdNumber, ResultAttribute Values joined by "; "s
        /// </summary>
        /// <param name="attributeObject">The attributes to use for label info</param>
        /// <returns></returns>
        public string FormatLabel(IResultAttributes attributeObject)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);
            List<ResultAttribute> valuedAttributes = attributeObject.ValuedAttributes;
            // attCount counts the attributes that have a value, not the selected ones, and is used
            // to decide when to stop adding separators.
            int attCount = valuedAttributes.Count;

            //Includes the ItemID if its an attribute and IncludeItemID is set
            if (valuedAttributes.Contains(ResultAttribute.ItemID) && IncludeItemID)
            {
                sb.Append(attributeObject.Value(ResultAttribute.ItemID));
                sb.Append(": ");
                // The item id uses up one of the counted attributes, so fewer separators are added
                // after it.
                attCount--;
            }            

            //Loop through attributes in the listOrder
            foreach (ResultAttribute ra in SelectedLabels)
            {
                if (valuedAttributes.Contains(ra))//If its present append an attribute if needed
                {
                    sb.Append(attributeObject.Value(ra));
                    if (ra.Equals(ResultAttribute.RT))//Doesn't automatically include units, but someone must know...
                    {
                        sb.Append(" min");
                    }
                    // With UseAllAvailableLabels off, only the first selected attribute that has a
                    // value is shown.
                    if (!UseAllAvailableLabels)// First one always gets added
                        break;//quit as soon as its added
                    else
                    {
                        // The separator is skipped once the count reaches 1. Because attCount also
                        // counts valued attributes that are not selected, a separator can be left
                        // at the end.
                        if (attCount > 1)
                        {
                            sb.Append("; ");
                            attCount--;
                        }
                    }
                }
            }

            string label = sb.ToString();
            // Trims a trailing separator. For example, "12: Mass; " becomes "12: Mass".
            if (label.EndsWith("; "))
                label = label.Remove(label.Length - 2);
            return label;
        }
    }
}
