using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   /// <summary>
   /// The base class for custom IResult objects related to MS Peaks.
   /// </summary>
   [Serializable]
   public abstract class SpecialMsPeakResults : ISpecialMsPeakResults, ISerializable
   {
      #region serialization implementation

      /// <summary>
      /// Base-level stream version, written under the "SpecialMsPeakResults+" prefix. The
      /// deserializing constructor rejects any stored value other than 0.
      /// </summary>
      int m_version = 0;

      /// <summary>
      /// The list of MS peak information held by this result.
      /// </summary>
      protected ICoreList<IMsPeakInfo> m_peakInfoList;

      /// <summary>
      /// Overridable (abstract) clone implementation used by the Clone() methods.
      /// </summary>
      /// <returns></returns>
      protected abstract object VClone();

      /// <summary>
      /// Just calls VGetObjectData().
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
      {
         VGetObjectData(info, context);
      }

      /// <summary>
      /// Virtual override of ISerializable.GetObjectData() where any derived class overrides must implement the logic to
      /// save all of its essential fields to the ISerializable.GetObjectData call. Any derived class implementation of
      /// this virtual function should call the base class implementation first, then save any additional fields.
      /// </summary>
      /// <param name="info">The SerializationInfo into which the ISerializable call should save data.</param>
      /// <param name="context">The StreamingContext for the serialization.</param>
      protected virtual void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         // The class-name prefix keeps these keys apart from derived classes' keys, which go into
         // the same SerializationInfo. Derived overrides call this first and then add their own
         // prefixed keys.
         string name = "SpecialMsPeakResults+";
         info.AddValue(name + "m_version", m_version);
         // The key is "m_peakValueList", not the field name. The deserializing constructor reads
         // the same literal, so the two must change together or stored data will not load.
         info.AddValue(name + "m_peakValueList", m_peakInfoList);
      }

      /// <summary>
      /// The deserializing constructor.
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected SpecialMsPeakResults(SerializationInfo info, StreamingContext context)
      {
         int version = -1;
         try
         {
            string baseName = "SpecialMsPeakResults+";
            // A missing version key or a value other than 0 throws, and the catch below rethrows
            // unchanged, so deserialization fails rather than producing a partial object.
            version = info.GetInt32(baseName + "m_version");
            if (version != 0)
            {
               throw new SerializationException("Unrecognized m_version for SpecialMsPeakResults deserialization (" + version.ToString() + ")");
            }

            m_peakInfoList = (ICoreList<IMsPeakInfo>)info.GetValue(baseName + "m_peakValueList", typeof(ICoreList<IMsPeakInfo>));
         }
         catch // no exception handling here
         {
            throw;
         }
      }
      #endregion

      #region constructors

      /// <summary>
      /// SpecialMsPeakResults
      /// </summary>
      public SpecialMsPeakResults()
      {
         m_peakInfoList = new CoreList<IMsPeakInfo>();
      }

      /// <summary>
      /// Copy constructor for the SpecialMsPeakResults base class.
      /// </summary>
      /// <param name="source">An object created from a class derived from SpecialMsPeakResults.</param>
      /// <msdoc providingType="cs" providingTypeScope="unrestricted">
      /// <para>
      /// Initializes a SpecialMsPeakResults class object using the
      /// ISpecialMsPeakResults intreface from another object.
      /// </para>
      /// </msdoc>
      public SpecialMsPeakResults(ISpecialMsPeakResults source)
      {
         // A source whose PeakInfo is null gets an empty list here. After this constructor
         // m_peakInfoList is therefore never null. A null source throws.
         ICoreList<IMsPeakInfo> tempInfo = source.PeakInfo;
         if ( null != tempInfo )
         {
            m_peakInfoList = tempInfo.Clone();
         }
         else
         {
            m_peakInfoList = new CoreList<IMsPeakInfo>();
         }       
      }

      #endregion

      # region Interace: ICloneable

      object System.ICloneable.Clone()
      {
         return VClone();
      }
      #endregion

      #region Interface ISpecialMsPeakResults

      /// <summary>
      /// Clone()
      /// </summary>
      /// <returns></returns>
      ISpecialMsPeakResults ISpecialMsPeakResults.Clone()
      {
         return VClone() as ISpecialMsPeakResults;
      }

      ICoreList<IMsPeakInfo> ISpecialMsPeakResults.PeakInfo
      {
         get { return m_peakInfoList; }
         // The setter accepts null. WeightedMzShift and the derived readers of the list then throw
         // on Count or enumeration.
         set { m_peakInfoList = value; }
      }

      #endregion

      #region utility functions

      /// <summary>
      /// Method that will return the weight mass shift for all peaks in the peak info list.
      /// </summary>
      /// <param name="power">The power of the weighting function (usually 1 or 2.)</param>
      /// <returns>The weighted mass shift as a double.</returns>
      protected double WeightedMzShift(int power)
      {
         // With no peaks the result is NaN rather than a 0/0 division.
         if (m_peakInfoList.Count == 0)
         {
            return double.NaN;
         }

         double numerator = 0.0;
         double denominator = 0.0;
         foreach (IMsPeakInfo info in m_peakInfoList)
         {
            // A charge of 0 (unknown) or below counts as 1, so the m/z difference is used as is.
            double charge = 1.0;
            if (info.ChargeState > 0)
            {
               charge = info.ChargeState;
            }
            if (!double.IsNaN(info.CalculatedMz)) // isotopes beyond M+0 don't have a calculated peak
            {
               double abundance = info.Abundance;
               // The shift is scaled to mass by charge, e.g. charge 2, Mz 500.010, CalculatedMz
               // 500.005 gives diff 0.010.
               double diff = charge * (info.Mz - info.CalculatedMz);
               double weight = 1;
               // weight is abundance raised to power. power 0 gives every peak weight 1; abundance
               // 1000 with power 2 gives 1e6.
               for (int ii = 1; ii <= power; ii++ )
               {
                  weight *= abundance;
               }
               numerator += weight * diff;
               denominator += weight;
            }
         }
         // Example with power 1: abundances 100 and 300 and diffs 0.004 and 0.008 give (0.4 + 2.4)
         // / 400 = 0.007. If every peak has a NaN CalculatedMz, this is 0/0 and returns NaN.
         return numerator / denominator;
      }

      #endregion

      #region Interface IResult

      void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
      {
      }

      void IResult.ClearCompoundResultAttributes(ICompound cpd)
      {
      }

      bool IResult.ContainIDResult()
      {
         return VContainIDResult();
      }

      #endregion

      #region virtuals

      /// <summary>
      /// Returns whether this result contains an identification result.
      /// </summary>
      /// <returns></returns>
      protected virtual bool VContainIDResult()
      {
         return false;
      }

      #endregion
   }
}
