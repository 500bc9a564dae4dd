using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Merges each isotope cluster into its lowest-m/z peak, removes the other members, and
	/// rewrites the spectrum as sparse peak data.
	/// </summary>
	public class DeisotopeMassSpectrum
	{
		public static void DeisotopeSpectrumByPeakIsotopeCluster(IMassSpectrum massSpec)
		{
			try
			{
				if (massSpec != null)
				{
					//Collect peaks
					IPeakList peaks = massSpec.PeakList;
					int peakNumber = peaks.Count();
					//Making sure the species inside isotope cluster will be included to make into a unique list
					List<int> isotopeClusterUniqueList = new List<int>(); 
					List<IMsPeak> peaksToRemove = new List<IMsPeak>();
					for (int i = 0; i < peakNumber; i++)
					{
						if (peaks[i] != null)
						{
							List<IMsPeak> isotopeCluster = new List<IMsPeak>();
			
							//Make a new list of IMsPeaks with each list containing the same cluster id
							IMsPeak pk1 = peaks[i] as IMsPeak;
							// Peaks without a cluster id are never merged or removed.
							if (pk1.HasValue(ResultAttribute.kIsotopeCluster))
							{
								int pk1ClusterID = pk1.IsotopeCluster;
								// Each cluster id is processed once, at its first occurrence in
								// list order; later members are gathered by the inner scan.
								if (!isotopeClusterUniqueList.Contains(pk1ClusterID))
								{
									isotopeCluster.Add(pk1);
									for (int j = i + 1; j < peakNumber; j++)
									{
										// This cast assumes every entry is an IMsPeak; a null or
										// other peak type here throws, because pk2 is not
										// null-checked.
										IMsPeak pk2 = peaks[j] as IMsPeak;
										if (pk2.HasValue(ResultAttribute.kIsotopeCluster) && !isotopeClusterUniqueList.Contains(pk2.IsotopeCluster) && pk2.IsotopeCluster == pk1ClusterID)
										{
											isotopeCluster.Add(pk2);
										}
									}
									isotopeClusterUniqueList.Add(pk1ClusterID);
									int peakCountInCluster = isotopeCluster.Count();
									//Pick the peak with lowest mass
									double lowestMass1 = isotopeCluster[0].CenterX;
									IMsPeak peakWithLowestMass = isotopeCluster[0];
									for (int m = 0; m < peakCountInCluster; m++)
									{
										// Using <= means that on equal m/z the last such peak in
										// the cluster wins.
										if (isotopeCluster[m].CenterX <= lowestMass1)
										{
											lowestMass1 = isotopeCluster[m].CenterX;
											peakWithLowestMass = isotopeCluster[m];
										}
									}
									//Add up the peak height
									for (int m = 0; m < peakCountInCluster; m++)
									{
										// Members with the same m/z as the lowest peak are neither
										// summed nor removed, so duplicates at that m/z survive.
										if (isotopeCluster[m].CenterX != lowestMass1)
										{
											// Example: heights 1000, 400 and 100 give a merged
											// height of 1500, and MaxY is kept equal to the summed
											// height.
											peakWithLowestMass.Height = peakWithLowestMass.Height + isotopeCluster[m].Height;
											peakWithLowestMass.MaxY = peakWithLowestMass.Height;
											//Collect the peaks used to add height to the lowest mass peak
											peaksToRemove.Add(isotopeCluster[m]);
										}
									}
								}
							}
						}
					}
					//Remove peaks in concern
					for (int n = 0; n < peaksToRemove.Count(); n++)
					{
						// Removal happens after all clusters are merged, so indexes used by the
						// loops above stay valid.
						if (peaks.Contains(peaksToRemove[n]))
						{
							peaks.Remove(peaksToRemove[n]);
						}
					}
					IFXData dataSource = massSpec;
					if (peaks != null)
					{
						//Store peaks into the data structure
						//Sampling type Sparse structure
						IFXStore xyd = massSpec.XYStore;
						xyd.XSamplingType = XSamplingType.kSparse;
						IFXArrayStore data = xyd as IFXArrayStore;
						if (data != null)
						{
							//Create a IRange
							IFXLimits lim = xyd.Limits;
							// The x/y arrays are rebuilt from the reduced peak list; the measured
							// limits of the original range are kept.
							double[] x = new double[peaks.Count];
							float[] y = new float[x.Length];
							for (int i = 0; i < peaks.Count; i++)
							{
								IPeak peak = peaks[i];
								x[i] = peak.CenterX;
								y[i] = (float)peak.Height;
							}
							IRange range = new MinMaxRange(lim.MeasuredXMin, lim.MeasuredXMax);
							IDataUnits du = xyd.DataUnits;
							range.DataValueType = du.XValueType;
							range.DataUnit = du.XUnit;
							//setting data with x y pairs and sampling interval range
							data.SetData(x, y, -1, range);
						}

					}
					//Perform descriptions and settings for the dataobject
					IMassSpecDescription desc = massSpec.Description;
					// Switches to peak storage and a needle plot only once; already-peak spectra
					// keep their drawing mode.
					if (massSpec.Description.MSDetails.MSStorageMode != MSStorageMode.kPeak)
					{
						((IXYData)massSpec).DefaultDrawingMode = DrawingMode.kNeedlePlot;
						desc.MSDetails.MSStorageMode = MSStorageMode.kPeak;
					}
					//Set up algorithm info for processing history
					IAlgorithmInfo algoInfo = new AlgorithmInfo("Deisotope", "DeisotopeByPeakIsotopeCluster", "1.0", "Agilent Technologies, Inc.", new List<IParameterSet>());
                    //Perform processing history
					List<IFXData> inputObjects = new List<IFXData>();
					inputObjects.Add(dataSource);
					// The spectrum is both the input and the output in its own processing history.
					XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, desc, inputObjects, dataSource);				
				}
			}
			catch (Exception e)
			{
				// Rethrowing with "throw e" resets the stack trace to this method.
				throw e;
			}
		}
	}
}
