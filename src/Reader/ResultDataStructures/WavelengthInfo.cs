using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Holds one shape of wavelength data, chosen by the constructor and recorded in
    /// WavelengthFormat. Fields that do not belong to that shape stay null, and most properties
    /// read only the fields of the current format.
    /// </summary>
    public class WavelengthInfo : ICloneable
    {
        #region Constructors
        /// <summary>
        /// Constructor defaults to no wavelength info
        /// </summary>
        public WavelengthInfo()
        {
            _emissionSpectrum = null;
            _excitationSpectrum = null;
            _fixedWavelengthType = null;
            _wavelengths = null;
            _wavelengthType = null;
            _wavelengthPairs = null;
            _wavelengthFormat = WavelengthFormat.None;
        }        

        /// <summary>
        /// Constructor for mixed wavelength.
        /// It is assumed that if <paramref name="type"/> is not specified
        /// then the mixed wavelength is from instrument and the type is irrelevant.
        /// Otherwise, the mixed wavelength is from reread or result reader and
        /// thus the <paramref name="type"/> has some value.
        /// </summary>
        public WavelengthInfo(bool hasMixedWL, WavelengthType? type = null) : this()
        {
            if (hasMixedWL) _wavelengthFormat = WavelengthFormat.Mixed;
            if (type != null)
            {
                _wavelengthType = type;
            }
        }

        /// <summary>
        /// Constructor for a single wavelength value.
        /// </summary>
        public WavelengthInfo(int wavelength, WavelengthType wavelengthType) : this()
        {
            _wavelengths = new List<int>(){wavelength};
            _wavelengthType = wavelengthType;
            _wavelengthFormat = WavelengthFormat.SingleWavelength;
        }        

        /// <summary>
        /// Constructor for a single wavelength pair.
        /// </summary>
        public WavelengthInfo(WavelengthPair wavelengthPair) : this()
        {
            // A null pair is rejected so that the one-element list always holds a real pair.
            if (wavelengthPair == null) throw new ArgumentException();
            _wavelengthPairs = new List<WavelengthPair> {wavelengthPair};
            _wavelengthFormat = WavelengthFormat.SingleWavelengthPair;
        }

        /// <summary>
        /// Constructor for a single wavelength pair or a single wavelength (if one of the values is 0).
        /// </summary>
        public WavelengthInfo(int excitation, int emission) : this()
        {
            if (excitation != 0 && emission != 0)
            {
                _wavelengthPairs = new List<WavelengthPair>() {new WavelengthPair(excitation, emission)};
                _wavelengthFormat = WavelengthFormat.SingleWavelengthPair;
            }
            else
            {
                if (excitation != 0 || emission != 0)
                {
                    if (excitation == 0)
                    {
                        _wavelengths = new List<int> {emission};
                        _wavelengthType = WavelengthType.Emission;
                        _wavelengthFormat = WavelengthFormat.SingleWavelength;
                    }
                    else if (emission == 0)
                    {
                        _wavelengths = new List<int> {excitation};
                        _wavelengthType = WavelengthType.Excitation;
                        _wavelengthFormat = WavelengthFormat.SingleWavelength;
                    }
                    else // should never happen!
                    {
                        throw new ApplicationException("WavelengthInfo creation failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Constructor for multiple wavelength values.
        /// </summary>
        public WavelengthInfo(List<int> wavelengths, WavelengthType wavelengthType) : this()
        {
            if (wavelengths == null)
                throw new ArgumentException();

            if (wavelengths.Count == 1)
            {
                _wavelengths = wavelengths;
                _wavelengthType = wavelengthType;
                _wavelengthFormat = WavelengthFormat.SingleWavelength;
            }
            else
            {
                _wavelengths = wavelengths;
                _wavelengthType = wavelengthType;
                _wavelengthFormat = WavelengthFormat.MultipleWavelength;
            }
        }

        /// <summary>
        /// Constructor for multiple wavelength pairs.
        /// </summary>
        public WavelengthInfo(List<WavelengthPair> wavelengthPairs) : this()
        {
            if (wavelengthPairs == null) throw new ArgumentException();
            _wavelengthPairs = wavelengthPairs;
            _wavelengthFormat = WavelengthFormat.MultipleWavelengthPair;
        }

        /// <summary>
        /// Constructor for a single wavelength spectrum.
        /// </summary>
        public WavelengthInfo(SpectrumInfo spectrum, WavelengthType type) : this()
        {
            if (spectrum == null) throw new ArgumentNullException();
            if (type == WavelengthType.Excitation)
            {
                _excitationSpectrum = spectrum;
            }
            else
            {
                _emissionSpectrum = spectrum;
            }
            _wavelengthType = type;
            _wavelengthFormat = WavelengthFormat.SingleSpectrum;
        }
        
        /// <summary>
        /// Constructor for a single spectrum with fixed wavelength.
        /// </summary>
        public WavelengthInfo(SpectrumInfo spectrum, int wavelength, WavelengthType fixedWavelengthType) : this()
        {
            if (spectrum == null) throw new ArgumentNullException();
            if (fixedWavelengthType == WavelengthType.Excitation)
            {
                _emissionSpectrum = spectrum;
            }
            else
            {
                _excitationSpectrum = spectrum;
            }
            _wavelengths = new List<int> {wavelength};
            _fixedWavelengthType = fixedWavelengthType;
            _wavelengthFormat = WavelengthFormat.SpectrumWithFixedWavelength;
        }        

        /// <summary>
        /// Constructor for a combination of excitation and emission spectrum.
        /// </summary>
        public WavelengthInfo(SpectrumInfo exSpectrum, SpectrumInfo emSpectrum) : this()
        {
            if (exSpectrum == null || emSpectrum == null) throw new ArgumentNullException();
            _emissionSpectrum = emSpectrum;
            _excitationSpectrum = exSpectrum;
            _wavelengthFormat = WavelengthFormat.SpectrumCombination;
        }

        #endregion

        #region Public Properties

        public WavelengthFormat WavelengthFormat
        {
            get { return _wavelengthFormat; }
        }

        /// <summary>
        /// Indicates whether this instance of wavelength information is
        /// an excitation spectrum.
        /// </summary>
        public bool IsExcitationSpectrum
        {
            get { return ExcitationSpectrum != null; }
        }

        /// <summary>
        /// Indicates whether this instance of wavelength information is
        /// an emission spectrum.
        /// </summary>
        public bool IsEmissionSpectrum
        {
            get { return EmissionSpectrum != null; }
        }

        /// <summary>
        /// If this instance contains an Emission Spectrum, this returns that spectrum.
        /// Null, otherwise.
        /// </summary>
        public SpectrumInfo EmissionSpectrum
        {
            get { return _emissionSpectrum; }
        }

        /// <summary>
        /// If this instance contains an Excitation Spectrum, this returns that spectrum.
        /// Null, otherwise.
        /// </summary>
        public SpectrumInfo ExcitationSpectrum
        {
            get { return _excitationSpectrum; }
        }

        /// <summary>
        /// If this instance contains a single wavelength, this returns the wavelength value.
        /// Null, otherwise.
        /// </summary>
        public int? Wavelength
        {
            // For an empty list SingleOrDefault gives 0, so this returns 0 rather than null.
            get
            {
                if (_wavelengths == null)
                    return null;
                if (_wavelengths.Count > 1)
                    return null;
                return _wavelengths.SingleOrDefault();
            }
        }

        /// <summary>
        /// If this instance contains a wavelengths list, this returns the wavelengths list.
        /// Null, otherwise.
        /// </summary>
        public List<int> Wavelengths
        {
            get
            {
                return _wavelengths;
            }
        }

        /// <summary>
        /// If this instances contains a wavelength pair, this returns that wavelength pair.
        /// Null, otherwise.
        /// </summary>
        public WavelengthPair WavelenghtPair
        {
            // For an empty pair list this returns null.
            get
            {
                if (_wavelengthPairs == null)
                    return null;
                if (_wavelengthPairs.Count > 1)
                    return null;
                return _wavelengthPairs.SingleOrDefault();
            }
        }

        /// <summary>
        /// If this instance contains wavelength pairs, this returns the wavelength pairs list.
        /// Null, otherwise.
        /// </summary>
        public List<WavelengthPair> WavelengthPairs
        {
            get { return _wavelengthPairs; }
        }

        /// <summary>
        /// If this instance contains a spectrum with fixed wavelength,
        /// this returns the type of the wavelength in this instance.
        /// Null, otherwise.
        /// </summary>
        public WavelengthType? FixedWavelengthType
        {
            get { return _fixedWavelengthType; }
        }

        /// <summary>
        /// If this instance contains multiple wavelengths or spectrum,
        /// this returns the type of the wavelengths (or spectrum) in this instance.
        /// Null, otherwise.
        /// </summary>
        public WavelengthType? MultiWavelengthType
        {
            // This has a value only for the two multiple formats. For spectra it is null even when
            // a type was stored.
            get { return IsMultiWavelength ? _wavelengthType : null; }
        }

        /// <summary>
        /// If this instance contains a single wavelength or spectrum,
        /// this returns the type of the wavelength (or spectrum) in this instance.
        /// Null, otherwise.
        /// </summary>
        public WavelengthType? SingleWavelengthType
        {
            get { return IsSingleWavelength ? _wavelengthType : null; }
        }

        /// <summary>
        /// Indicates whether this instance contains a wavelength spectrum.
        /// </summary>
        public bool IsSpectrum
        {
            get { return IsExcitationSpectrum || IsEmissionSpectrum; }
        }

        /// <summary>
        /// Indicates whether this instance contains multiple wavelengths
        /// or multiple wavelength pairs.
        /// </summary>
        public bool IsMultiWavelength
        {
            get { return WavelengthFormat == WavelengthFormat.MultipleWavelength || WavelengthFormat == WavelengthFormat.MultipleWavelengthPair; }
        }

        /// <summary>
        /// Indicates whether this instance contains a single wavelength
        /// or a single wavelength pair.
        /// </summary>
        public bool IsSingleWavelength
        {
            get { return WavelengthFormat == WavelengthFormat.SingleWavelength || WavelengthFormat == WavelengthFormat.SingleWavelengthPair; }
        }

        /// <summary>
        /// Indicates whether this instance is associated with wavelength pairs.
        /// </summary>
        public bool HasWavelengthPairs
        {
            get
            {
                // Three cases count as having pairs: any pair list, even an empty one; a Mixed
                // format without a type; and a spectrum with a fixed wavelength.
                if ((_wavelengthPairs != null)
                    || (_wavelengthFormat == WavelengthFormat.Mixed && !_wavelengthType.HasValue)
                    || (IsSpectrum && _fixedWavelengthType.HasValue)) // spectrum with fixed wavelength
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether this instance has no wavelength information 
        /// in any shape or form.
        /// </summary>
        public bool HasNoWavelengths
        {
            get { return _wavelengthFormat == WavelengthFormat.None; }
        }

        /// <summary>
        /// Indicates whether this instance contains excitation wavelengths (or wavelength pairs).
        /// </summary>
        public bool HasExcitationWavelengths
        {
            // Anything that has pairs counts as having both excitation and emission wavelengths.
            get { return HasWavelengthPairs || (_wavelengthType.HasValue && _wavelengthType.Value == WavelengthType.Excitation); }
        }

        /// <summary>
        /// Indicates whether this instance contains emission wavelengths (or wavelength pairs).
        /// </summary>
        public bool HasEmissionWavelengths
        {
            get { return HasWavelengthPairs || (_wavelengthType.HasValue && _wavelengthType.Value == WavelengthType.Emission); }
        }

        #endregion
    
        #region Methods

        /// <summary>
        /// Compares format, stored type, wavelength lists, pair lists and both spectra. Lists are
        /// compared by count and then by Except, which ignores order: [450, 520] equals [520, 450].
        /// </summary>
        public static bool Equals(WavelengthInfo wavelengthInfo1, WavelengthInfo wavelengthInfo2)
        {
            if (wavelengthInfo1 == null && wavelengthInfo2 == null) return true;
            if (wavelengthInfo1 == null || wavelengthInfo2 == null) return false;

            var count1 = (wavelengthInfo1.Wavelengths == null) ? 0 : wavelengthInfo1.Wavelengths.Count();
            var count2 = (wavelengthInfo2.Wavelengths == null) ? 0 : wavelengthInfo2.Wavelengths.Count();
            var count3 = (wavelengthInfo1.WavelengthPairs == null) ? 0 : wavelengthInfo1.WavelengthPairs.Count();
            var count4 = (wavelengthInfo2.WavelengthPairs == null) ? 0 : wavelengthInfo2.WavelengthPairs.Count();

            if (    (wavelengthInfo1.WavelengthFormat == wavelengthInfo2.WavelengthFormat)
                &&  (wavelengthInfo1._wavelengthType == wavelengthInfo2._wavelengthType)
                &&  (count1 == count2)
                &&  ((count1 == 0) || (!wavelengthInfo1.Wavelengths.Except(wavelengthInfo2.Wavelengths).Any()))
                &&  (count3 == count4)
                &&  ((count3 == 0) || (!wavelengthInfo1.WavelengthPairs.Except(wavelengthInfo2.WavelengthPairs, new WavelengthPairEqualityComparer()).Any()))
                &&  SpectrumInfo.Equals(wavelengthInfo1.ExcitationSpectrum, wavelengthInfo2.ExcitationSpectrum)
                &&  SpectrumInfo.Equals(wavelengthInfo1.EmissionSpectrum, wavelengthInfo2.EmissionSpectrum))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the equality of two instances of the same class.
        /// </summary>
        public bool Equals(WavelengthInfo other)
        {
            return Equals(this, other);
        }

        /// <summary>
        /// For instance with no wavelength, single wavelength pair, single wavelength,
        /// multiple wavelength pair and multiple wavelength: returns the WavelengthPair;
        /// for instance with single wavelength pair: returns the WavelengthPair directly;
        /// for instance with single (non-fixed) wavelength: convert it into a single wavelength pair;
        /// for instance with multiple (non-fixed) wavelength value: uses the first wavelength value 
        /// to make the wavelength pair;
        /// for instance with multiple wavelength pair: uses the first wavelength pair.
        /// </summary>
        public WavelengthPair GetDefaultSingleWavelengthPair()
        {
            // Returns one representative pair, with 0 on any side that has no value. Several
            // wavelengths give the smallest one, and several pairs give the pair with the smallest
            // Ex; an empty pair list throws from First.
            switch (_wavelengthFormat)
            {
                case WavelengthFormat.None:
                    // Matches the (excitation, emission) constructor, where 0 marks a missing
                    // side.
                    return new WavelengthPair(0, 0);

                case WavelengthFormat.SingleWavelength:
                    // The constructors set this format only with a one-element list. Any type
                    // other than Excitation goes on the emission side.
                    if (SingleWavelengthType == WavelengthType.Excitation)
                        return new WavelengthPair(Wavelength.Value, 0);
                    return new WavelengthPair(0, Wavelength.Value);

                case WavelengthFormat.SingleWavelengthPair:
                    return WavelenghtPair;

                case WavelengthFormat.MultipleWavelength:
                    // An empty list has no minimum, so null is returned instead of letting Min
                    // throw.
                    if (Wavelengths.Count == 0) return null;
                    if (_wavelengthType == WavelengthType.Excitation)
                        return new WavelengthPair(Wavelengths.Min(), 0);
                    return new WavelengthPair(0, Wavelengths.Min());

                case WavelengthFormat.MultipleWavelengthPair:
                    // OrderBy is stable, so pairs with equal Ex keep their list order. Example:
                    // (485, 520), (405, 460) give (405, 460).
                    return WavelengthPairs.OrderBy(w => w.Ex).First();

                case WavelengthFormat.SpectrumWithFixedWavelength:
                    // A fixed excitation means the spectrum is on emission: the pair is (fixed
                    // wavelength, start of emission spectrum).
                    if (FixedWavelengthType != null && FixedWavelengthType == WavelengthType.Excitation)
                        return new WavelengthPair(Wavelength.Value, EmissionSpectrum.Start);
                    else
                        return new WavelengthPair(ExcitationSpectrum.Start, Wavelength.Value);

                case WavelengthFormat.SingleSpectrum:
                    if (IsExcitationSpectrum)
                        return new WavelengthPair(ExcitationSpectrum.Start, 0);
                    return new WavelengthPair(0, EmissionSpectrum.Start);

                case WavelengthFormat.SpectrumCombination:
                    return new WavelengthPair(ExcitationSpectrum.Start, EmissionSpectrum.Start);

                // Mixed has no single pair, so callers get null here, just as for an empty
                // MultipleWavelength.
                case WavelengthFormat.Mixed:
                    return null;

                default:
                    // Reached only for values outside the cases listed above.
                    throw new ApplicationException(String.Format("Invalid wavelength format: {0}",_wavelengthFormat.ToString()));
            }
        }

        /// <summary>
        /// Clone method for making a deep copy of the object
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone shares references, and SpectrumInfo has public setters. The spectra,
            // the wavelength list and the pairs are therefore rebuilt so that the clone shares no
            // object that can change.
            var clone = (WavelengthInfo)this.MemberwiseClone();
            clone._emissionSpectrum = (this._emissionSpectrum == null) ? null : new SpectrumInfo(_emissionSpectrum.Start, _emissionSpectrum.End, _emissionSpectrum.StepSize);
            clone._excitationSpectrum = (this._excitationSpectrum == null) ? null : new SpectrumInfo(_excitationSpectrum.Start, _excitationSpectrum.End, _excitationSpectrum.StepSize);
            if (_wavelengths != null)
            {
                clone._wavelengths = new List<int>();
                foreach (var wavelength in _wavelengths)
                {
                    clone._wavelengths.Add(wavelength);
                }
            }
            if (_wavelengthPairs != null)
            {
                clone._wavelengthPairs = new List<WavelengthPair>();
                foreach (var pair in _wavelengthPairs)
                {
                    clone._wavelengthPairs.Add(new WavelengthPair(pair.Ex, pair.Em));
                }
            }
            clone._wavelengthFormat = this._wavelengthFormat;
            clone._fixedWavelengthType = this._fixedWavelengthType;
            clone._wavelengthType = this._wavelengthType;
            return clone;
        }

        #endregion

        #region Private Variables

        private WavelengthFormat _wavelengthFormat;
        private SpectrumInfo _emissionSpectrum;
        private SpectrumInfo _excitationSpectrum;
        private WavelengthType? _fixedWavelengthType;
        private List<int> _wavelengths;
        private WavelengthType? _wavelengthType;
        private List<WavelengthPair> _wavelengthPairs;

        #endregion
    }

    /// <summary>
    /// Ex and Em cannot change after construction. Zero is used elsewhere in this file to mark a
    /// missing side.
    /// </summary>
    public class WavelengthPair
    {
        public WavelengthPair(int ex, int em)
        {
            Ex = ex;
            Em = em;
        }

        public int Ex { get; private set; }

        public int Em { get; private set; }

        public static bool Equals(WavelengthPair wlp1, WavelengthPair wlp2)
        {
            if (wlp1 == null && wlp2 == null) return true;
            if (wlp1 == null || wlp2 == null) return false;
            if (wlp1.Ex == wlp2.Ex && wlp1.Em == wlp2.Em) return true;
            return false;
        }

        public bool Equals(WavelengthPair other)
        {
            return Equals(this, other);
        }
    }

    /// <summary>
    /// Start, End and StepSize can be changed after construction. GetDefaultSingleWavelengthPair
    /// uses Start.
    /// </summary>
    public class SpectrumInfo
    {
        public SpectrumInfo(int start, int end, int step)
        {
            Start = start;
            End = end;
            StepSize = step;
        }

        public int Start { get; set; }

        public int End { get; set; }

        public int StepSize { get; set; }        

        public static bool Equals(SpectrumInfo si1, SpectrumInfo si2)
        {
            if (si1 == null && si2 == null) return true;
            if (si1 == null || si2 == null) return false;
            if (si1.Start == si2.Start && si1.End == si2.End && si1.StepSize == si2.StepSize) return true;
            return false;
        }

        public bool Equals(SpectrumInfo other)
        {
            return Equals(this, other);
        }
    }

    public class WavelengthPairEqualityComparer : IEqualityComparer<WavelengthPair>
    {
        public bool Equals(WavelengthPair wlp1, WavelengthPair wlp2)
        {
            if (wlp1 == null && wlp2 == null) return true;
            if (wlp1 == null || wlp2 == null) return false;
            if (wlp1.Ex == wlp2.Ex && wlp1.Em == wlp2.Em) return true;
            return false;
        }

        public int GetHashCode(WavelengthPair wlp)
        {
            // Equal pairs always hash alike. Swapped pairs also collide, since 485 ^ 520 equals
            // 520 ^ 485, and Equals then tells them apart.
            return (wlp.Ex ^ wlp.Em).GetHashCode();
        }
    }
}
