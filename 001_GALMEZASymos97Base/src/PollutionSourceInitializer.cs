/*
 * Holds a template of pollution-source values, each paired with a _Change flag, and copies the
 * flagged values onto a source object when one of the public Init overloads is called. Each
 * overload handles one source kind: point, line, square or volume. It first calls the private Init
 * to apply the fields every source shares, then applies the fields of its own kind. A value is
 * copied only when the Enabled switch and that value's own flag are both true. Setting a value
 * without setting its flag changes nothing on the target.
 */
using System.Xml;

namespace GALMEZA.Symos97.Base
{
  /// <summary>
  /// Init only reads this object's fields, so one configured initializer can be applied to any
  /// number of items and gives each the same flagged values.
  /// </summary>
  public class PollutionSourceInitializer
  {
    #region Constructors

    public PollutionSourceInitializer()
    {
    }

    #endregion

    /// <summary>
    /// Acts as the master switch and defaults to true. The private Init and each kind-specific
    /// overload each test it before writing, so turning it off blocks every write, shared fields
    /// included.
    /// </summary>
    private bool _Enabled = true;

    public bool Enabled
    {
      get
      {
        return _Enabled;
      }
      set
      {
        _Enabled = value;
      }
    }
    #region Read/Write

    public void Load(XmlNode node)
    {
    }

    public void Save(XmlNode node)
    {
    }

    #endregion

    #region First Initialization

    #region Name

    /// <summary>
    /// Starts as an empty string. If Name_Change is true while Name is still empty, Init writes
    /// that empty string over the item's existing name.
    /// </summary>
    private string _Name = string.Empty;

    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        _Name = value;
      }
    }

    /// <summary>
    /// Every _Change flag in the class starts false. A freshly built initializer therefore leaves
    /// an item untouched until at least one flag is set.
    /// </summary>
    private bool _Name_Change = false;

    public bool Name_Change
    {
      get
      {
        return _Name_Change;
      }
      set { _Name_Change = value; }
    } 
    #endregion

    #region Description

    private string _Description = string.Empty;

    public string Description
    {
      get
      {
        return _Description;
      }
      set
      {
        _Description = value;
      }
    }

    private bool _Description_Change = false;

    public bool Description_Change
    {
      get { return _Description_Change; }
      set { _Description_Change = value; }
    }
    #endregion

    #region Altitude

    /// <summary>
    /// Altitude is kept as a float, while the other numeric template values are doubles. It is
    /// handed to the item's Altitude unconverted.
    /// </summary>
    private float _Altitude = 0;

    public float Altitude
    {
      get
      {
        return _Altitude;
      }
      set
      {
        _Altitude = value;
      }
    }

    private bool _Altitude_Change = false;

    public bool Altitude_Change
    {
      get
      {
        return _Altitude_Change;
      }
      set
      {
        _Altitude_Change = value;
      }
    }

    #endregion

    #region Alfa

    private double _Alfa = 0;

    public double Alfa
    {
      get
      {
        return _Alfa;
      }
      set
      {
        _Alfa = value;
      }
    }

    private bool _Alfa_Change = false;

    public bool Alfa_Change
    {
      get
      {
        return _Alfa_Change;
      }
      set
      {
        _Alfa_Change = value;
      }
    }

    #endregion

    #region Pd

    private double _Pd = 0;

    public double Pd
    {
      get
      {
        return _Pd;
      }
      set
      {
        _Pd = value;
      }
    }

    private bool _Pd_Change = false;

    public bool Pd_Change
    {
      get
      {
        return _Pd_Change;
      }
      set
      {
        _Pd_Change = value;
      }
    }

    #endregion

    #region PollutionSourceGroup

    /// <summary>
    /// Starts as null. If PollutionSourceGroup_Change is true while this is still null, Init
    /// assigns null to the item's group rather than leaving it alone.
    /// </summary>
    private PollutionSourceGroup _PollutionSourceGroup = null;

    public PollutionSourceGroup PollutionSourceGroup
    {
      get
      {
        return _PollutionSourceGroup;
      }
      set
      {
        _PollutionSourceGroup = value;
      }
    }

    private bool _PollutionSourceGroup_Change = false;

    public bool PollutionSourceGroup_Change
    {
      get
      {
        return _PollutionSourceGroup_Change;
      }
      set
      {
        _PollutionSourceGroup_Change = value;
      }
    }

    #endregion

    #region PollutionSourceCluster

    /// <summary>
    /// The same null rule applies here. A set flag with no cluster assigned clears the item's
    /// cluster.
    /// </summary>
    private PollutionSourceCluster _PollutionSourceCluster = null;

    public PollutionSourceCluster PollutionSourceCluster
    {
      get
      {
        return _PollutionSourceCluster;
      }
      set
      {
        _PollutionSourceCluster = value;
      }
    }

    private bool _PollutionSourceCluster_Change = false;

    public bool PollutionSourceCluster_Change
    {
      get
      {
        return _PollutionSourceCluster_Change;
      }
      set
      {
        _PollutionSourceCluster_Change = value;
      }
    }

    #endregion

    /// <summary>
    /// Applies the seven fields common to all source kinds in a fixed order: Name, Description,
    /// Altitude, Alfa, Pd, group and cluster. It is private, so outside callers reach it only
    /// through a kind-specific overload, which then adds its own fields.
    /// </summary>
    private void Init(PollutionSource item)
    {
      if (_Enabled)
      {
        if (_Name_Change)
        {
          item.Name = _Name;
        }

        if (_Description_Change)
        {
          item.Description = _Description;
        }

        if (_Altitude_Change)
        {
          item.Altitude = _Altitude;
        }

        if (_Alfa_Change)
        {
          item.Alfa = _Alfa;
        }

        if (_Pd_Change)
        {
          item.Pd = _Pd;
        }

        if (_PollutionSourceGroup_Change)
        {
          item.PollutionSourceGroup = _PollutionSourceGroup;
        }

        if (_PollutionSourceCluster_Change)
        {
          item.PollutionSourceCluster = _PollutionSourceCluster;
        }
      }
    }

    #region Point

    #region H

    /// <summary>
    /// The point-source values H, Vs, ts, d and w0 are read only by Init(PollutionSourcePoint). The
    /// square overload ignores them and uses its own PL-suffixed values instead.
    /// </summary>
    private double _H = 0;

    public double H
    {
      get
      {
        return _H;
      }
      set
      {
        _H = value;
      }
    }

    private bool _H_Change = false;

    public bool H_Change
    {
      get
      {
        return _H_Change;
      }
      set
      {
        _H_Change = value;
      }
    }

    #endregion

    #region Vs

    private double _Vs = 0;

    public double Vs
    {
      get
      {
        return _Vs;
      }
      set
      {
        _Vs = value;
      }
    }

    private bool _Vs_Change = false;

    public bool Vs_Change
    {
      get
      {
        return _Vs_Change;
      }
      set
      {
        _Vs_Change = value;
      }
    }

    #endregion

    #region ts

    private double _ts = 0;

    public double ts
    {
      get
      {
        return _ts;
      }
      set
      {
        _ts = value;
      }
    }

    private bool _ts_Change = false;

    public bool ts_Change
    {
      get
      {
        return _ts_Change;
      }
      set
      {
        _ts_Change = value;
      }
    }

    #endregion

    #region d

    private double _d = 0;

    public double d
    {
      get
      {
        return _d;
      }
      set
      {
        _d = value;
      }
    }

    private bool _d_Change = false;

    public bool d_Change
    {
      get
      {
        return _d_Change;
      }
      set
      {
        _d_Change = value;
      }
    }

    #endregion

    #region w0

    private double _w0 = 0;

    public double w0
    {
      get
      {
        return _w0;
      }
      set
      {
        _w0 = value;
      }
    }

    private bool _w0_Change = false;

    public bool w0_Change
    {
      get
      {
        return _w0_Change;
      }
      set
      {
        _w0_Change = value;
      }
    }

    #endregion

    public void Init(PollutionSourcePoint item)
    {
      // The cast makes overload resolution pick the private shared-field Init. Writing Init(item)
      // without it would bind back to this same method and recurse without end.
      this.Init((PollutionSource)item);

      // This overload checks Enabled again because the private Init's check only guards that
      // method's own writes.
      if (_Enabled)
      {
        if (_H_Change)
        {
          item.H = _H;
        }

        if (_Vs_Change)
        {
          item.Vs = _Vs;
        }

        if (_ts_Change)
        {
          item.ts = _ts;
        }

        if (_d_Change)
        {
          item.d = _d;
        }

        if (_w0_Change)
        {
          item.w0 = _w0;
        }
      }
    }

    #endregion

    #region Line

    #region X0el

    /// <summary>
    /// X0el and Z0el are applied only by Init(PollutionSourceLine), after the shared fields.
    /// </summary>
    private double _X0el = 0;

    public double X0el
    {
      get { return _X0el; }
      set { _X0el = value; }
    }

    private bool _X0el_Change = false;

    public bool X0el_Change
    {
      get { return _X0el_Change; }
      set { _X0el_Change = value; }
    }

    #endregion

    #region Z0el

    private double _Z0el = 0;

    public double Z0el
    {
      get { return _Z0el; }
      set { _Z0el = value; }
    }

    private bool _Z0el_Change = false;

    public bool Z0el_Change
    {
      get { return _Z0el_Change; }
      set { _Z0el_Change = value; }
    } 

    #endregion

    public void Init(PollutionSourceLine item)
    {
      // The cast selects the shared-field overload, as in the point version.
      this.Init((PollutionSource)item);

      if (_Enabled)
      {
        if (_X0el_Change)
        {
          item.X0el = _X0el;
        }
        if (_Z0el_Change)
        {
          item.Z0el = _Z0el;
        }
      }
    } 

    #endregion

    #region Square

    #region HPL

    /// <summary>
    /// The square values carry a PL suffix so one initializer can hold them apart from the point
    /// values. Init(PollutionSourceSquare) writes them into the item's plain H, Vs, ts, d and w0
    /// properties. For example, with HPL = 12 and HPL_Change true, a square item's H becomes 12,
    /// while H and H_Change are never read.
    /// </summary>
    private double _HPL = 0;

    public double HPL
    {
      get
      {
        return _HPL;
      }
      set
      {
        _HPL = value;
      }
    }

    private bool _HPL_Change = false;

    public bool HPL_Change
    {
      get
      {
        return _HPL_Change;
      }
      set
      {
        _HPL_Change = value;
      }
    }

    #endregion

    #region VsPL

    private double _VsPL = 0;

    public double VsPL
    {
      get
      {
        return _VsPL;
      }
      set
      {
        _VsPL = value;
      }
    }

    private bool _VsPL_Change = false;

    public bool VsPL_Change
    {
      get
      {
        return _VsPL_Change;
      }
      set
      {
        _VsPL_Change = value;
      }
    }

    #endregion

    #region DeltaHPL

    /// <summary>
    /// Unlike the other square values, applying this one also switches on IsDeltaHSet on the item.
    /// </summary>
    private double _DeltaHPL = 0;

    public double DeltaHPL
    {
      get
      {
        return _DeltaHPL;
      }
      set
      {
        _DeltaHPL = value;
      }
    }

    private bool _DeltaHPL_Change = false;

    public bool DeltaHPL_Change
    {
      get
      {
        return _DeltaHPL_Change;
      }
      set
      {
        _DeltaHPL_Change = value;
      }
    }

    #endregion

    #region tsPL

    private double _tsPL = 0;

    /// <summary>
    /// The public names TsPL, DPL and W0PL differ in case from their backing fields _tsPL, _dPL and
    /// _w0PL.
    /// </summary>
    public double TsPL
    {
      get
      {
        return _tsPL;
      }
      set
      {
        _tsPL = value;
      }
    }

    private bool _tsPL_Change = false;

    public bool TsPL_Change
    {
      get
      {
        return _tsPL_Change;
      }
      set
      {
        _tsPL_Change = value;
      }
    }

    #endregion

    #region dPL

    private double _dPL = 0;

    public double DPL
    {
      get
      {
        return _dPL;
      }
      set
      {
        _dPL = value;
      }
    }

    private bool _dPL_Change = false;

    public bool DPL_Change
    {
      get
      {
        return _dPL_Change;
      }
      set
      {
        _dPL_Change = value;
      }
    }

    #endregion

    #region w0PL

    private double _w0PL = 0;

    public double W0PL
    {
      get
      {
        return _w0PL;
      }
      set
      {
        _w0PL = value;
      }
    }

    private bool _w0PL_Change = false;

    public bool W0PL_Change
    {
      get
      {
        return _w0PL_Change;
      }
      set
      {
        _w0PL_Change = value;
      }
    }

    #endregion

    #region Y0PL

    private double _Y0PL = 0;

    public double Y0PL
    {
      get { return _Y0PL; }
      set { _Y0PL = value; }
    }

    private bool _Y0PL_Change = false;

    public bool Y0PL_Change
    {
      get { return _Y0PL_Change; }
      set { _Y0PL_Change = value; }
    } 
    #endregion

    /// <summary>
    /// Runs the shared fields first, then the seven square values. The values are written in the
    /// order listed, each into the item property of the matching point-style name, with Y0PL going
    /// to Y0.
    /// </summary>
    public void Init(PollutionSourceSquare item)
    {
      this.Init((PollutionSource)item);

      if (_Enabled)
      {
        if (_HPL_Change)
        {
          item.H = _HPL;
        }

        if (_VsPL_Change)
        {
          item.Vs = _VsPL;
        }

        if (_DeltaHPL_Change)
        {
          item.DeltaH = _DeltaHPL;
          // The flag is only ever set to true here and only alongside DeltaH. When DeltaHPL_Change
          // is false, both DeltaH and IsDeltaHSet keep whatever the item already had.
          item.IsDeltaHSet = true;
        }

        if (_tsPL_Change)
        {
          item.ts = _tsPL;
        }

        if (_dPL_Change)
        {
          item.d = _dPL;
        }

        if (_w0PL_Change)
        {
          item.w0 = _w0PL;
        }

        if (_Y0PL_Change)
        {
          item.Y0 = _Y0PL;
        }
      }
    }

    #endregion

    #region Volume

    /// <summary>
    /// Volume sources get only the shared fields. Enabled is still honored because the private Init
    /// checks it.
    /// </summary>
    public void Init(PollutionSourceVolume item)
    {
      this.Init((PollutionSource)item);
    }

    #endregion

    #endregion
  }
}
