using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Data;



namespace Agilent.MassSpectrometry.DataAnalysis
{
    
    /// <summary>
    /// Class for returning the results.
    /// list of mzWithSpecies values in a convenient wrapper that has format functions needed by various clients
    /// 
    /// </summary>
    [Serializable]
    public class MassCalculatorResults : CoreList<ICalculatedMass>, IMassCalculatorResults
    {

        /// <summary>
        /// m_version is never assigned in this class.
        /// </summary>
        readonly int m_version; 


        /// <summary>
        /// This instance holds no result data. It is only used to describe the attributes (columns)
        /// that every CalculatedMass supports.
        /// </summary>
        CalculatedMass m_staticCalculatedMass = new CalculatedMass();


        /// <summary>
        /// Constructor.
        /// </summary>
        public MassCalculatorResults()
        {
            // base class has all the work to do.
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source results.</param>
        public MassCalculatorResults(MassCalculatorResults source)
            : base(source)
        {
            // base class has all the work to do.
        }        

        /// <summary>
        /// Create and return a copy of this object.
        /// </summary>
        /// <returns>Copy of this list.</returns>
        IMassCalculatorResults IMassCalculatorResults.Clone()
        {
            // Both Clone methods give a new list through the copy constructor.
            return new MassCalculatorResults(this);
        }

        /// <summary>
        /// Create and return a copy of this object on the most generic supported interface.
        /// </summary>
        /// <returns>Copy of this list.</returns>
        ICalculatorResults ICalculatorResults.Clone()
        {
            return new MassCalculatorResults(this);
        }

        /// <summary> 
        /// Return MassCalculator results in a System.Data.DataSet.
        /// </summary> 
        /// <returns>DataSet.</returns> 
        DataSet ICalculatorResults.DataSet        
        { 
            get 
            { 
                // A new DataSet is built on every read of this property, so callers should cache
                // it.
                return this.CreateDataset();
            } 
        }

        /// <summary>
        /// Accessor for item attribute defintion
        /// </summary>
        IResultAttributeDefinitions ICalculatorResults.ItemAttributeDefinitions
        {
            get { return m_staticCalculatedMass; }
        }

        #region IConvertibleValueContainer Members

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            IList<ICalculatedMass> me = this;
            bool didChange = false;

            for (int index = 0; index < me.Count; index++)
            {
                // Every item must be updated, so the loop does not stop at the first change. It
                // returns true if any item changed.
                IConvertibleValueContainer item = me[index];
                // need loop on same line to ensure UpdatePrecision gets called.
                if (item.UpdatePrecision())
                {
                    didChange = true;
                }
            }

            return didChange;
        }

        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            IList<ICalculatedMass> me = this;
            bool didChange = false;

            for (int index = 0; index < me.Count; index++)
            {
                // Every item must be converted. The loop does not stop at the first item that
                // reports a change.
                IConvertibleValueContainer item = me[index];
                // need loop on same line to ensure ConvertUnits gets called.
                if (item.ConvertUnits(units, converter))
                {
                    didChange = true;
                }
            }

            return didChange;
        }               

        #endregion

        /// <summary>
        /// Create DataSet for this MassCalculator.
        /// </summary>
        /// <returns>DataSet containing Mass Calculator elements</returns>
        private DataSet CreateDataset()
        {
            int numPeaks = this.Count;

            DataSet DS = new DataSet();
            // The table locale follows the current UI culture.
            DS.Locale = CultureInfo.CurrentUICulture;
            DataTable table = DS.Tables.Add("Mass");

            this.CreateColumnDetails(table);
            this.SetRowDetails(table);

            return DS;
        }

        /// <summary>
        /// Create the datatable schema.
        /// </summary>
        /// <param name="table">DataTable</param>
        private void CreateColumnDetails(DataTable table)
        {
            IResultAttributeDefinitions attDef = m_staticCalculatedMass;
            List<ResultAttribute> supportedAtts = attDef.SupportedAttributes;

            foreach (ResultAttribute att in supportedAtts)
            {
                // default type
                Type type = attDef.Type(att);

                // Only Int32 and Double columns keep their own type. Every other attribute type is
                // stored as a string column.
                if (type != typeof(Int32) && type != typeof(Double))
                {
                    type = typeof(String);
                }

                DataColumn col = new DataColumn(att.ToString(), type);
                table.Columns.Add(col);
            }
        }

        /// <summary>
        /// Build rows for data table.
        /// </summary>
        /// <param name="table">The ds table.</param>
        private void SetRowDetails(DataTable table)
        {
            // fill table via a set of rows for this table
            IList<ICalculatedMass> me = this;
            IResultAttributeDefinitions attDef = m_staticCalculatedMass;
            List<ResultAttribute> supportedAtts = attDef.SupportedAttributes;

            // With no results the table keeps its columns and has no rows.
            if (me.Count == 0)
            {
                // nothing to do
                return;
            }

            for (int attIndex = 0; attIndex < supportedAtts.Count; attIndex++)
            {
                ResultAttribute att = supportedAtts[attIndex];
                string colName = att.ToString();
                Type colType = table.Columns[colName].DataType;
                for (int massIndex = 0; massIndex < me.Count; massIndex++)
                {
                    DataRow row;
                    // The rows are created while the first attribute is filled. Later attributes
                    // look rows up by index, so the row order matches the list order.
                    if (attIndex == 0)
                    {
                        row = table.NewRow();
                        table.Rows.Add(row);
                    }
                    else
                    {
                        row = table.Rows[massIndex];
                    }
                    IResultAttributes mass = (ICalculatedMass)me[massIndex] as IResultAttributes;
                    // An attribute with no value is left as DBNull in its cell.
                    if (mass.HasValue(att))
                    {
                        if (colType == typeof(String))
                        {
                            row[colName] = mass.ValueString(att);
                        }
                        else
                        {
                            // Numeric cells get the rounded value, not the raw one.
                            row[colName] = mass.RoundedValue(att);
                        }
                    }
                }
            }
        }

        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
            // nothing to do
        }

        void IResult.ClearCompoundResultAttributes(ICompound cpd)
        {
            // nothing to do because we don't store compound attributes
        }

        bool IResult.ContainIDResult()
        {
            return false;
        }

        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
        }
    } // end class
} // end assembly
