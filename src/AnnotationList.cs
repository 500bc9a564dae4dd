using System;
using System.Collections;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The annotations drawn on one plot.
    /// </summary>
    [Serializable]
    public class AnnotationList : IAnnotationList, ICloneable
    {
        private ArrayList m_annotations = new ArrayList();

        /// <summary>
        /// Gets the annotations.
        /// </summary>
        public IList Annotations
        {
            get { return m_annotations; }
        }

        /// <summary>
        /// Copies the list; each annotation that can be cloned is cloned.
        /// </summary>
        public object Clone()
        {
            AnnotationList copy = new AnnotationList();
            foreach (object annotation in m_annotations)
            {
                ICloneable cloneable = annotation as ICloneable;
                copy.m_annotations.Add(cloneable != null ? cloneable.Clone() : annotation);
            }
            return copy;
        }
    }
}
