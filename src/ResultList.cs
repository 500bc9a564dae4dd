/*
 * Holds a list of analysis results and reports additions, removals and item changes to one
 * observer, which it holds only through a weak reference. When built with unique types, Add
 * overwrites the first entry with the same runtime type instead of appending. A new peak list
 * likewise overwrites the first peak list already present. Lookup by type returns the first
 * matching item and, for two result interfaces, can build a result from another kind already in
 * the list. Serialization writes a version number and the flag under keys prefixed with the class
 * name, and the deserializing constructor reads them back by that version.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   [Serializable]
   public class ResultList : CoreList<IResult>, IResultList
   {
      /// <summary>
      /// When true, Add replaces a matching entry rather than appending; the copy constructor
      /// carries it over and serialization stores it.
      /// </summary>
      private bool m_uniqueType;

      #region Serialization

#pragma warning disable 612, 618
      /// <summary>
      /// Keys are prefixed with "ResultList+" so they cannot collide with names the base class
      /// writes into the same SerializationInfo.
      /// </summary>
      protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
      {
         // call the base first
         base.VGetObjectData(info, context);

         // Add a saved-class prefix to this member so that it is unique in the list.
         string prefix = String.Format("{0}+", typeof(ResultList).Name);
         // Serialize the variable(s).

         info.AddValue(prefix + nameof(m_version), m_version);
         info.AddValue(prefix + nameof(m_uniqueType), m_uniqueType);
      }

      /// <summary>
      /// Format version written on serialization; the deserializing constructor accepts 0 through 4
      /// and uses it to pick the key for m_uniqueType.
      /// </summary>
      int m_version = 4;

      private ResultList(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         // Add the prefix
         string prefix = String.Format("{0}+", typeof(ResultList).Name);

         // get the m_version first...
         // Search without a hard-coded name in case a later m_version put this member elsewhere
         int version = -1;
         // A missing prefixed key makes GetInt32 throw; the exception is swallowed, which leaves
         // version at -1 so the unprefixed key is tried next.
         try
         {
            version = info.GetInt32(prefix + nameof(m_version));
         }
         catch
         {
         }
         if (version < 0)
         {
            version = info.GetInt32(nameof(m_version));
         }

         // For example, data stamped with version 5 is rejected here instead of being read with
         // keys whose layout is unknown.
         if (version < 0 || version > 4)
         {
            throw new SerializationException("Unrecognized m_version for ResultList deserialization: " + version.ToString());
         }

         // Versions below 4 stored the flag under its bare name, without the class prefix.
         if (version < 4)
         {
            m_uniqueType = info.GetBoolean(nameof(m_uniqueType));
         }

         if (version >= 4)
         {
            m_uniqueType = info.GetBoolean(prefix + nameof(m_uniqueType));
         }

         // A deserialized list starts with no observer, so nothing is notified until
         // NotificationReference is set again.
         m_weakRefToObjectToNotify = null;
      }
#pragma warning restore 612, 618

      #endregion

      public ResultList()
      {
         m_uniqueType= false;
      }

      public ResultList(bool uniqueTypes)
      {
         m_uniqueType = uniqueTypes;
      }

      public ResultList(ResultList source)
      {
         if (null == source)
         {
            throw new System.ArgumentNullException("The source object for the copy constructor is null.");
         }

         CopyFrom(source);
      }

      private void CopyFrom(ResultList source)
      {
         // The flag is copied before any items are added.
         m_uniqueType = source.m_uniqueType;

         ICoreList<IResult> destSelf = this;
         ICoreList<IResult> sourceSelf = source;

         for (int i = 0; i < sourceSelf.Count; i++)
         {
            IResult result = sourceSelf[i];

            // Items that implement ICloneable are deep-copied; all others are shared by reference
            // between the source and the copy.
            if (result is ICloneable)
            {
               IResult theClone = (IResult)(result as ICloneable).Clone();
               destSelf.Add(theClone);
            }
            else
            {
               destSelf.Add(result);
            }
         }

         MarkAsChanged();
      }

      #region Implementation of IResultList
      /// <summary>
      /// Returns the first item whose type implements the requested interface, or is or derives
      /// from the requested class; otherwise it returns null. For two legacy interfaces it may then
      /// create a result and modify the list itself.
      /// </summary>
      IResult IResultList.ResultOfType(System.Type theType)
      {
         IResult theResult = null;

         if (null == theType)
         {
            throw new System.ArgumentNullException("Input System.Type is NULL.");
         }

         ICoreList<IResult> self = this;

         for (int i = 0; i < self.Count; i++)
         {
            IResult theItem = self[i];
            if (theType.IsInterface)
            {
               // The interface is looked up by its full type name on each item's runtime type.
               string theName = theType.ToString();
               Type itemsInterface = theItem.GetType().GetInterface(theName);

               if (itemsInterface == null)
               {
                  continue;
               }

               theResult = theItem;
               break;
            }
            else if (theType.IsClass)
            {
               if (theItem.GetType() == theType)
               {
                  theResult = theItem;
                  break;
               }
               else if (theItem.GetType().IsSubclassOf(theType))
               {
                  theResult = theItem;
                  break;
               }
            }
         }
         // If an IFbfResultList is requested and none is present, the first IFormulaConfirmResults
         // is converted and removed. The converted result is appended at the end of the list, so
         // later calls find it directly.
         if ((null == theResult) && (theType == typeof(IFbfResultList)))
         {
            // Removed support for IFormulaConfirmResults in favor of IFbfResultList.
            // If the user requests an IFbfResultList and one is not present
            // try to find an IFormulaConfirmResults.  If we find one, convert it
            // to an IFbfResultList and return it instead.

            for (int i = 0; i < self.Count; i++)
            {
               if (self[i] is IFormulaConfirmResults)
               {
                  IFormulaConfirmResults oldResult = self[i] as IFormulaConfirmResults;
                  FbfResultList newResult = new FbfResultList(oldResult);

                  self.RemoveAt(i);
                  self.Add(newResult);

                  theResult = newResult;
                  break;
               }
            }
         }

         // If an IFragAllIonsResultList is requested, the first IFbfResultList that has fragment
         // ion info is wrapped. The wrapper is appended while the original IFbfResultList stays in
         // the list.
         if ((null == theResult) && (theType == typeof(IFragAllIonsResultList)))
         {
            // Removed support for FragmentConfirmResults in favor of FragAllIonsResultList.
            // If the user requests an IFragAllIonsResultList and one is not present
            // try to find an IFbfResultList.  If we find one, convert it
            // to an IFragAllIonsResultList and return it instead.

            for (int i = 0; i < self.Count; i++)
            {
               if (self[i] is IFbfResultList)
               {
                  IFbfResultList fbRL = self[i] as IFbfResultList;
                  if ((fbRL as FbfResultList).FragmentIonInfoList != null &&
                      (fbRL as FbfResultList).FragmentIonInfoList.Length > 0)
                  {
                     FragAllIonsResultList newResult = new FragAllIonsResultList(fbRL);
                     self.Add(newResult);

                     theResult = newResult;
                     break;
                  }
               }
            }
         }

         return theResult;
      }

      /// <summary>
      /// The weak reference does not keep the observer alive; once it has been collected, the
      /// getter returns null and notifications stop.
      /// </summary>
      IResultChangeNotify IResultList.NotificationReference
      {
         get
         {
            if ((null != m_weakRefToObjectToNotify) && (m_weakRefToObjectToNotify.IsAlive))
            {
               IResultChangeNotify target = m_weakRefToObjectToNotify.Target as IResultChangeNotify;
               return target;
            }
            return null;
         }
         set
         {
            m_weakRefToObjectToNotify = null;
            if (null != value)
               m_weakRefToObjectToNotify = new WeakReference(value);
         }
      }

      /// <summary>
      /// Changes to items that are not in this list are ignored, and a change is reported to the
      /// observer as an add.
      /// </summary>
      void IResultList.ItemHasChanged(IResult item)
      {
         ICoreList<IResult> self = this;
         if (self.Contains(item))
         {
            NotifyOfChange(item, true);
         }
      }

      IResultList IResultList.Clone()
      {
         return new ResultList(this);
      }
      #endregion

      #region Implementation
      private System.WeakReference m_weakRefToObjectToNotify;
         
      private void NotifyOfChange(IResult result, bool asAdd)
      {
         // Notify a client, if appropriate
         IResultChangeNotify parent = (this as IResultList).NotificationReference;
         if (null != parent)
         {
            parent.ResultChanged(result,asAdd);
         }
      }

      /// <summary>
      /// Null results are dropped without error. Example with unique types: the list holds [peak
      /// list P1, result R], and a peak list P2 of a different class is added. P2 overwrites slot
      /// 0, is registered for change notification and marks the list changed, and the observer is
      /// told of an add.
      /// </summary>
      public override void Add(IResult theResult)
      {
         if (null == theResult)
         {
            return;
         }

         bool really = false;
         IPeakList peakList1 = theResult as IPeakList;

         ICoreList<IResult> self = this;

         if (m_uniqueType)
         {
            for (int i = 0; i < self.Count; i++)
            {
               IResult temp = self[i];
               IPeakList peakList2 = temp as IPeakList;
               if (temp.GetType() == theResult.GetType() || (null != peakList1 && null != peakList2))
               {
                  self[i] = theResult;
                  if (!(theResult is ValueType))
                  {
                     RegisterItemForChangeNotification(theResult);
                  }
                  MarkAsChanged();
                  VItemAdded(theResult);
                  really = true;
                  break;
               }
            }
            // No entry matched, so the result is appended through the base path.
            if (!really)
            {
               base.Add(theResult);
            }
         }
         else
         {
            base.Add(theResult);
         }
      }

      /// <summary>
      /// The base bookkeeping runs first, then the observer is told of the addition.
      /// </summary>
      protected override void VItemAdded(IResult item)
      {
         base.VItemAdded(item);
         NotifyOfChange(item, true);
      }

      /// <summary>
      /// Removals reach the observer with asAdd false.
      /// </summary>
      protected override void VItemRemoved(IResult item)
      {
         base.VItemRemoved(item);
         NotifyOfChange(item, false);
      }
      #endregion
   }
}
