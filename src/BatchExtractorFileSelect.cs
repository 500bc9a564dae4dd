using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class is used to store the bload file name and their auto show option.
    /// </summary>
    [Serializable]
    public class BatchExtractorFileSelect : IBatchExtractorFileSelect
    {
        /// <summary>
        /// Represents the version of this class.
        /// </summary>
        private int m_version;

        /// <summary>
        /// For storing the check value for auto show.
        /// </summary>
        private bool m_IsChecked;

        /// <summary>
        ///  Internal member for storing the file name for selection.
        /// </summary>
        private string m_FileName = string.Empty;

        /// <summary>
        /// Internal member for storing the sample groups.
        /// </summary>
        private List<string> m_SmapleGroup = new List<string>();

        /// <summary>
        /// Constructor #1 for BatchExtractorFileSelect.
        /// </summary>
        public BatchExtractorFileSelect()
        {
            m_IsChecked = false;
            m_FileName = string.Empty;
        }

        /// <summary>
        /// conrtructor for setting and initializing the values.
        /// </summary>
        /// <param name="SelectedFile">To initialize the selected file name with the possible initial value.</param>
        /// <param name="chkValue">To initialize the auto show with the initial value.</param>
        /// <param name="SampleGroup">To initialize the sample groups.</param>
        public BatchExtractorFileSelect(string SelectedFile, bool chkValue, List<string> SampleGroup)
        {
            m_IsChecked = chkValue;
            m_FileName = SelectedFile;
            // The sample group list is stored by reference, not copied, and may be null.
            m_SmapleGroup = SampleGroup;
        }

        /// <summary>
        /// Copy constructor for BatchExtractorFileSelect.
        /// </summary>
        /// <param name="source">Source for copy constructor.</param>
        public BatchExtractorFileSelect(BatchExtractorFileSelect source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("Source for copy constructor is null.");
            }
            
            m_IsChecked = source.m_IsChecked;
            m_FileName = source.m_FileName;
            // The sample group list is copied, so Clone gives a copy whose groups
            // change independently of the original's.
            m_SmapleGroup = source.m_SmapleGroup == null ? null : new List<string>(source.m_SmapleGroup);
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }

            set
            {
                m_FileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the check box for Auto Show.
        /// </summary>
        public bool AutoShow
        {
            get
            {
                return m_IsChecked;
            }
            
            set
            {
                m_IsChecked = value;
            }
        }
        
        /// <summary>
        /// Gets and sets the Sample Group value.
        /// </summary>
        public List<string> SampleGroups
        {
            get
            {
                return m_SmapleGroup;
            }
            
            set
            {
                m_SmapleGroup = value;
            }
        }

        /// <summary>
        /// This method checks if the current object is equal to the input object. If equal returns true otherwise return false.
        /// </summary>
        /// <param name="other">An object to compare.</param>
        /// <returns>true if the objects are equal; otherwise false.</returns>
        public bool Equals(IBatchExtractorFileSelect other)
        {
            BatchExtractorFileSelect extnFile = other as BatchExtractorFileSelect;
            if (extnFile == null)
            {
                return false;
            }

            // Sample groups are compared by contents. Two selections with equal but separate
            // group lists count as equal, as do clones of each other.
            if (m_FileName != extnFile.m_FileName || m_IsChecked != extnFile.m_IsChecked ||
                !(m_SmapleGroup == extnFile.m_SmapleGroup ||
                  (m_SmapleGroup != null && extnFile.m_SmapleGroup != null && m_SmapleGroup.SequenceEqual(extnFile.m_SmapleGroup))))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Virtual method for creating an object and cloning is done in this.
        /// </summary>
        /// <returns>The object cloned based.</returns>
        object ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// method for creating an IBatchExtractorFileSelect object and cloning is done in this.
        /// </summary>
        /// <returns>The IBatchExtractorFileSelect object cloned based.</returns>
        public IBatchExtractorFileSelect Clone()
        {
            return MakeClone();
        }

        /// <summary>
        ///  This method makes the cloned object.
        /// </summary>
        /// <returns>The cloned BatchExtractorFileSelect object.</returns>
        private BatchExtractorFileSelect MakeClone()
        {
            BatchExtractorFileSelect ret = new BatchExtractorFileSelect(this);
            return ret;
        }
    }
}
