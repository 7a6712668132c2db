/*
 * Builds display titles for extracted chromatograms, TICs, device signals, extracted-wavelength
 * chromatograms and spectra from their extraction filters. Each public title method clears one
 * shared StringBuilder and appends a polarity sign, a scan-type section chosen by a switch, and
 * the data directory's last path component. It then returns the string, so one instance must not
 * build two titles at the same time. Masses and times use formats from the INumericFormat given to
 * the constructor and the current UI culture, and a missing m/z value shows as "**".
 * BackgroundSubtracted adds a "-B" marker to each scan-type label.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Summary description for PlotTitles.
    /// </summary>
    public class PlotTitles
    {
        string mzFormat;		// m/z precision used in naming MRM, EIC
        string rtFormat;		// rt precision used in naming EIC, MRM
        string ceFormat;		// CE precision used in naming MRM

        /// <summary>
        /// Every title method reuses this builder and clears it on entry, so only the returned
        /// string stays stable; the next call overwrites the buffer.
        /// </summary>
        StringBuilder sb;
        /// <summary>
        /// When true, scan-type labels carry a "-B" suffix, for example " EIC-B (" instead of " EIC
        /// (".
        /// </summary>
        bool bgSubtracted;

        /// <summary>
        /// The mass and time format strings are read once here and used for every title this
        /// instance builds.
        /// </summary>
        public PlotTitles(INumericFormat numberFormat)
        {
            mzFormat = numberFormat.GetFormat(NumericColumnCategory.Mass);
            rtFormat = numberFormat.GetFormat(NumericColumnCategory.Time);
            // For collision energy, we hard-wire a constant for now.
            ceFormat = "F1";

            sb = new System.Text.StringBuilder(256);
        }
        /// <summary>
        /// Set this before calling a title method, because the flag is read while each label is
        /// appended.
        /// </summary>
        public bool BackgroundSubtracted
        {
            get { return bgSubtracted; }
            set { bgSubtracted = value; }
        }

        // construct title string for scanStep'th EIC
        public string GetChromTitle(IPSetExtractChrom filter, string dataDirectory, int scanCount)
        {
            // Clearing first is needed because the builder still holds the previous title's text.
            sb.Remove(0, sb.Length);

            // Any value other than Negative, including Both, is shown as "+".
            string polarity = (filter.IonPolarityFilter == IonPolarity.Negative) ? "-" : "+";
            sb.Append(polarity);

            MSScanType scanType = filter.MSScanTypeFilter;

            switch (scanType)
            {
                case MSScanType.MRM:
                    AddTitleForMRM(filter);
                    break;
                case MSScanType.ProductIon:
                    AddTitleForProductIonScan(filter);
                    break;

                case MSScanType.Scan:
                    AddTitleForScan(filter);
                    break;

                case MSScanType.SIM:
                    AddTitleForSIM(filter);
                    break;

                case MSScanType.PrecursorIon:
                    AddTitleForPrecursorIonScan(filter);
                    break;

                case MSScanType.NeutralGain:
                case MSScanType.NeutralLoss:
                    AddTitleForNeutralGainLoss(filter);
                    break;

                default: 
                    break;
            }

            // Path.GetFileName keeps only the last component, so a trailing separator on
            // dataDirectory yields an empty name.
            sb.Append(System.IO.Path.GetFileName(dataDirectory));
            // A caller-supplied count of zero marks the title as having no data; other counts are
            // not shown.
            if (scanCount == 0)
                sb.Append("   ***NO DATA POINTS***");

            return sb.ToString();
        }

        // construct title string for rt'th MRM
        private void AddTitleForMRM(IPSetExtractChrom filter)
        {
            IRange rangeCollision = (IRange)filter.CollisionEnergy;

            // Without a usable collision-energy range the opening parenthesis is written here,
            // because otherwise AddCollisionEnergyString supplies it.
            if ((rangeCollision != null) && (!rangeCollision.IsEmpty()))
            {
                sb.Append((bgSubtracted) ? " MRM-B" : " MRM");
                AddCollisionEnergyString(rangeCollision);
            }
            else
            {
                sb.Append(bgSubtracted ? " MRM-B (" : " MRM (");
            }

            AddTransitionString(filter);
        }

        // construct title string for rt'th product ion scan
        private void AddTitleForProductIonScan(IPSetExtractChrom filter)
        {
            IRange rangeCollision = (IRange)filter.CollisionEnergy;

            if ((rangeCollision != null) && (!rangeCollision.IsEmpty()))
            {
                sb.Append((bgSubtracted) ? " EIC-B Product Ion" : " EIC Product Ion");
                AddCollisionEnergyString(rangeCollision);
            }
            else
            {
                sb.Append(bgSubtracted ? " EIC-B Product Ion (" : " EIC Product Ion (");
            }

            AddTransitionString(filter);
        }

        // add string for selected collision energy range
        private void AddCollisionEnergyString(IRange ceRange)
        {
            sb.Append(" CID@");
            // The midpoint of the range is shown; for example, 10 and 20 give 15.
            double ce = 0.5 * (ceRange.Start + ceRange.End);
            sb.Append(ce.ToString(ceFormat, CultureInfo.CurrentUICulture));
            sb.Append(" (");
        }

        private void AddTransitionString(IPSetExtractChrom filter)
        {
            string t = null;

            // Only the first m/z-of-interest range is used, and it is cast to AsymmetricRange; its
            // Center is printed as the precursor m/z.
            if (filter.MzOfInterestFilter != null && filter.MzOfInterestFilter.Count > 0)
            {
                AsymmetricRange m = (AsymmetricRange)filter.MzOfInterestFilter[0];
                t = m.Center.ToString(mzFormat, CultureInfo.CurrentUICulture);
            }
            else
            {
                t = "**";
            }
            sb.Append(t);
            sb.Append(" -> ");
            AddIncludedIons(filter);
            // The closing ") " leaves a space before the file name that GetChromTitle appends.
            sb.Append(") ");
        }

        // construct title string for rt'th precursor ion scan
        private void AddTitleForPrecursorIonScan(IPSetExtractChrom filter)
        {
            sb.Append((bgSubtracted) ? " EIC-B Precursor Ion (" : " EIC Precursor Ion (");

            // Unlike MRM and product-ion titles, the included ions come first and the m/z of
            // interest follows the arrow.
            AddIncludedIons(filter);

            sb.Append(" -> ");
            string p = (filter.MzOfInterestFilter != null && filter.MzOfInterestFilter.Count > 0) ?
                (((AsymmetricRange)filter.MzOfInterestFilter[0]).Center).ToString(mzFormat, CultureInfo.CurrentUICulture) : "**";
            sb.Append(p);
            sb.Append(") ");
        }

        // construct string for rt'th Neutral Loss scan
        private void AddTitleForNeutralGainLoss(IPSetExtractChrom filter)
        {
            sb.Append((bgSubtracted) ? " EIC-B Neutral " : " EIC Neutral ");
            // A NeutralGain filter gets "Gain (" and " +[", so its product mass is the sum instead
            // of the difference.
            bool loss = (filter.MSScanTypeFilter == MSScanType.NeutralLoss);
            sb.Append(loss ? "Loss (" : "Gain (");

            // The first include range gives the base mass and the first m/z-of-interest range
            // gives the neutral mass; further ranges are ignored.
            int inclCount = (filter.IncludeMassRanges != null) ? filter.IncludeMassRanges.Count : 0;
            double inclMass = 0.0;
            if (inclCount == 0)
            {
                sb.Append("**");
            }
            else
            {
                inclMass = ((AsymmetricRange)filter.IncludeMassRanges[0]).Center;
                sb.Append(inclMass.ToString(mzFormat, CultureInfo.CurrentUICulture));
            }

            sb.Append(loss ? " -[" : " +[");
            double excludeMass = 0.0;
            if (filter.MzOfInterestFilter != null && filter.MzOfInterestFilter.Count > 0)
            {
                excludeMass = ((AsymmetricRange)filter.MzOfInterestFilter[0]).Center;
                sb.Append(excludeMass.ToString(mzFormat, CultureInfo.CurrentUICulture));
            }
            else
            {
                sb.Append("**");
            }
            sb.Append("] -> ");
            // A mass of zero counts as absent, so the product appears only when both are nonzero.
            // Before formatting, a loss of 18 from 400 gives "Loss (400 -[18] -> 382) ", and a
            // gain with the same numbers gives 418.
            if ((excludeMass != 0.0) && (inclMass != 0.0))
            {
                double productMass = loss ? (inclMass - excludeMass) : (inclMass + excludeMass);
                sb.Append(productMass.ToString(mzFormat, CultureInfo.CurrentUICulture));
            }
            else
            {
                sb.Append("**");
            }
            sb.Append(") ");
        }

        // construct string for rt'th scan
        private void AddTitleForScan(IPSetExtractChrom filter)
        {
            // Scan titles end in ") Scan " before the file name, for example "+ EIC (100.1, 200.2)
            // Scan sample.d".
            sb.Append((bgSubtracted) ? " EIC-B (" : " EIC (");
            AddIncludedIons(filter);
            sb.Append(") Scan ");
        }

        // construct string for rt'th SIM
        private void AddTitleForSIM(IPSetExtractChrom filter)
        {
            // Chromatogram titles for SIM read "Selected Ion", while spectrum titles use "SIM".
            sb.Append((bgSubtracted) ? " Selected Ion-B (" : " Selected Ion (");
            AddIncludedIons(filter);
            sb.Append(") ");
        }

        private void AddIncludedIons(IPSetExtractChrom filter)
        {
            // A null or empty include list prints "**". Otherwise each range's center is listed,
            // separated by ", " with none after the last, e.g. 100.1, 200.2.
            int inclusions = filter.IncludeMassRanges != null ? filter.IncludeMassRanges.Count : 0;
            if (inclusions == 0)
            {
                sb.Append("**");
                return;
            }
            int i = 0;
            foreach (IRange r in filter.IncludeMassRanges)
            {
                AsymmetricRange curVal = (AsymmetricRange)r;
                string s = curVal.Center.ToString(mzFormat, CultureInfo.CurrentUICulture);
                sb.Append(s);
                if (++i < inclusions)
                    sb.Append(", ");
            }
        }

        public string GetTICTitle(MSScanType scanType, IonPolarity polarity, string dataDirectory, int scanCount)
        {
            sb.Remove(0, sb.Length);

            // Polarity values other than Positive, Negative and Both leave the marker empty.
            string polarString = "";
            switch (polarity)
            {
                case IonPolarity.Positive:
                    polarString = "+";
                    break;
                case IonPolarity.Negative:
                    polarString = "-";
                    break;
                case IonPolarity.Both:	
                    polarString = "+/-";
                    break;
            }
            string scanString = "";
            if (MSScanType.MRM == scanType)
                scanString = "MRM";
            else if (MSScanType.SIM == scanType)
                scanString = "SIM";
            else if (MSScanType.Scan == scanType)
                scanString = "Scan";
            else if (((MSScanType.ProductIon == scanType) ||
                     (MSScanType.PrecursorIon == scanType) ||
                     (MSScanType.NeutralLoss == scanType)))
            {
                // For these three types the enum's display string is tried first, and any
                // exception falls back to GetScanTypeString. NeutralGain and all other values go
                // straight to that fallback.
                try
                {
                    scanString = BaseUtilities.GetEnumString(scanType, false);
                }
                catch (Exception)
                {
                    scanString = GetScanTypeString(scanType);
                }
            }
            else
            {
                scanString = GetScanTypeString(scanType);
            }
            sb.Append(polarString);
            sb.Append((bgSubtracted) ? " TIC-B " : " TIC ");
            sb.Append(scanString);
            // TIC titles have no transition, so both sides print as "**".
            sb.Append(" (** -> **) ");

            sb.Append(System.IO.Path.GetFileName(dataDirectory));
            if (scanCount == 0)
                sb.Append("   ***NO DATA POINTS***");
            return sb.ToString();
        }

        static string GetScanTypeString(MSScanType scanType)
        {
            // The first element is appended through the enum's own ToString, while later ones map
            // to spaced names. So ProductIon prints as "ProductIon" when first but as "Product
            // Ion" later on. Elements are joined with " | ", and an empty array gives
            // String.Empty.
            MSScanType[] scanTypes = Enums.ParseScanTypes(scanType);
            if (scanTypes.Length > 0)
            {
                StringBuilder sScanType = new StringBuilder(64);
                sScanType.Append(scanTypes[0]);
                for (int i = 1; i < scanTypes.Length; i++)
                {
                    sScanType.Append(" | ");
                    MSScanType curScanType = scanTypes[i];
                    switch (curScanType)
                    {
                        case MSScanType.MRM:
                            sScanType.Append("MRM");
                            break;
                        case MSScanType.SIM:
                            sScanType.Append("SIM");
                            break;
                        case MSScanType.Scan:
                            sScanType.Append("Scan");
                            break;
                        case MSScanType.ProductIon:
                            sScanType.Append("Product Ion");
                            break;
                        case MSScanType.PrecursorIon:
                            sScanType.Append("Precursor Ion");
                            break;
                        case MSScanType.NeutralGain:
                            sScanType.Append("Neutral Gain");
                            break;
                        case MSScanType.NeutralLoss:
                            sScanType.Append("Neutral Loss");
                            break;
                        default:
                            sScanType.Append(BaseUtilities.GetEnumString(scanTypes[i], false));
                            break;
                    }
                }
                return sScanType.ToString();
            }
            return String.Empty;
        }

        public string GetSignalTitle(string deviceName, string signalName, string signalDescription,
                                string dataDirectory)
        {
            // Fields are joined as device, " - ", signal, ":", description, a space and the file
            // name; a null string appends nothing.
            sb.Remove(0, sb.Length);
            sb.Append(deviceName);
            sb.Append(" - ");
            sb.Append(signalName);
            sb.Append(":");
            sb.Append(signalDescription);
            sb.Append(" ");
            sb.Append(System.IO.Path.GetFileName(dataDirectory));
            return sb.ToString();
        }

        public string GetEWCTitle(string deviceName, string signalName, DoubleRange signalRange,
                               DoubleRange referenceRange, string dataDirectory)
        {
            sb.Remove(0, sb.Length);
            sb.Append(deviceName);
            sb.Append(" - ");
            sb.Append(signalName);
            sb.Append(":Sig=");
            // Append(double) uses the current culture's default number formatting rather than
            // mzFormat or rtFormat. For example, a signal center of 254 with width 4 prints as
            // Sig=254,4.
            sb.Append(signalRange.Center);
            sb.Append(",");
            sb.Append(signalRange.Width);
            sb.Append(" Ref=");
            sb.Append(referenceRange.Center);
            sb.Append(",");
            sb.Append(referenceRange.Width);
            sb.Append(" ");
            sb.Append(System.IO.Path.GetFileName(dataDirectory));
            return sb.ToString();
        }

        public string GetSpectrumTitle(IPSetExtractSpectrum filter, string dataDirectory, double scanStep)
        {
            sb.Remove(0, sb.Length);

            // Only the first scan range is used. A null or empty collection passes null, which
            // makes the scan count zero.
            IRange scanRange = ((filter.ScanRange != null) && (filter.ScanRange.Count > 0)) ? filter.ScanRange[0] : null;

            string polarity = (filter.IonPolarityFilter == IonPolarity.Negative) ? "-" : "+";
            sb.Append(polarity);
            // The count stays zero for scan types not listed, so they always get the no-data
            // marker.
            int scanCount = 0;

            MSScanType scanType = filter.MSScanTypeFilter;

            switch (scanType)
            {
                case MSScanType.NeutralGain:
                    // Neutral gain and loss spectra add only NG or NL after the scan range, with
                    // no masses.
                    sb.Append((bgSubtracted) ? " Neutral Gain-B " : " Neutral Gain ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    sb.Append("NG ");
                    break;

                case MSScanType.NeutralLoss:
                    sb.Append((bgSubtracted) ? " Neutral Loss-B " : " Neutral Loss ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    sb.Append("NL ");
                    break;

                case MSScanType.PrecursorIon:
                    sb.Append((bgSubtracted) ? " Precursor Ion-B " : " Precursor Ion ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    // Precursor-ion spectra put the m/z of interest after the arrow, while MRM and
                    // product-ion spectra put it before.
                    sb.Append("(** -> ");
                    AddMzOfInterest(filter);
                    sb.Append(") ");
                    break;

                case MSScanType.MRM:
                    sb.Append((bgSubtracted) ? " MRM-B " : " MRM ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    sb.Append("(");
                    AddMzOfInterest(filter);
                    sb.Append(" -> **) ");
                    break;

                case MSScanType.ProductIon:
                    sb.Append((bgSubtracted) ? " Product Ion-B " : " Product Ion ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    sb.Append("(");
                    AddMzOfInterest(filter);
                    sb.Append(" -> **) ");
                    break;

                case MSScanType.Scan:
                    sb.Append((bgSubtracted) ? " Scan-B " : " Scan ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    break;

                case MSScanType.SIM:
                    sb.Append((bgSubtracted) ? " SIM-B " : " SIM ");
                    scanCount = AddScanRangeToTitle(scanRange, scanStep);
                    sb.Append("(");
                    AddMzOfInterest(filter);
                    sb.Append(") ");
                    break;

                default:
                    break;
            }

            sb.Append(System.IO.Path.GetFileName(dataDirectory));
            if (scanCount == 0)
                sb.Append("   ***NO DATA POINTS***");
            return sb.ToString();
        }

        void AddMzOfInterest(IPSetExtractSpectrum filter)
        {
            // Same rule as in the chromatogram titles: first range only, cast to AsymmetricRange,
            // and "**" when absent.
            string p = (filter.MzOfInterestFilter != null && filter.MzOfInterestFilter.Count > 0) ?
                        (((AsymmetricRange)filter.MzOfInterestFilter[0]).Center).ToString(mzFormat, CultureInfo.CurrentUICulture) : "**";
            sb.Append(p);
        }

        int AddScanRangeToTitle(IRange scanRange, double scanStep)
        {
            sb.Append("(");
            int scanCount;
            // Worked example: start 1.0, end 2.0 and step 0.25 give 1 + floor(4) = 5 scans. A
            // missing range, or a step of zero or less, returns 0 and prints "???".
            if ((scanRange != null) && (scanStep > 0.0))
            {
                // Adding one counts both end points, so a range shorter than one step still gives
                // one scan.
                scanCount = (int)((1.0 + Math.Floor((scanRange.End - scanRange.Start) / scanStep)));
                sb.Append(scanRange.Start.ToString(rtFormat, CultureInfo.CurrentUICulture));
                sb.Append("-");
                sb.Append(scanRange.End.ToString(rtFormat, CultureInfo.CurrentUICulture));
                sb.Append(" min, ");
                sb.Append(scanCount);
                sb.Append(" scans) ");
            }
            else
            {
                scanCount = 0;
                sb.Append("???) ");
            }
            return scanCount;
        }
    }
}
