namespace Ixrinex.Gps
{
  /// <summary>Ship type as interpreted from NMEA data</summary>
  public enum ShipType
  {
    /// <summary>Cannot determine ship type</summary>
    Unknown = 0,
    /// <summary>Wing in ground effect</summary>
    WIG = 20,
    /// <summary>Airborne transport</summary>
    WIGHazardA = 21,
    /// <summary>Airborne transport</summary>
    WIGHazardB = 22,
    /// <summary>Airborne transport</summary>
    WIGHazardC = 23,
    /// <summary>Airborne transport</summary>
    WIGHazardD = 24,
    /// <summary>Fishing vessel</summary>
    Fishing = 30,
    /// <summary>Towing</summary>
    Towing = 31,
    /// <summary>Towing</summary>
    TowingLarge = 32,
    /// <summary>Dredging</summary>
    Dredging = 33,
    /// <summary>Diving</summary>
    Diving = 34,
    /// <summary>Military</summary>
    Military = 35,
    /// <summary>Sailing vessel</summary>
    Sailing = 36,
    /// <summary>Pleasure</summary>
    Pleasure = 37,
    /// <summary>Pilot</summary>
    Pilot = 50,
    /// <summary>Rescue</summary>
    SearchAndRescue = 51,
    /// <summary>Tug</summary>
    Tug = 52,
    /// <summary>Port tender</summary>
    PortTender = 53,
    /// <summary>Anti pollution</summary>
    AntiPollution = 54,
    /// <summary>Law enforcment</summary>
    LawEnforcement = 55,
    /// <summary>Medical transport</summary>
    Medical = 58,
    /// <summary>Res. 18 vessel</summary>
    Resolution18 = 59,
    /// <summary>Passenger ship</summary>
    Passenger = 60,
    /// <summary>Passenger ship</summary>
    PassengerHazardA = 61,
    /// <summary>Passenger ship</summary>
    PassengerHazardB = 62,
    /// <summary>Passenger ship</summary>
    PassengerHazardC = 63,
    /// <summary>Passenger ship</summary>
    PassengerHazardD = 64,
    /// <summary>Cargo ship</summary>
    Cargo = 70,
    /// <summary>Cargo ship</summary>
    CargoHazardA = 71,
    /// <summary>Cargo ship</summary>
    CargoHazardB = 72,
    /// <summary>Cargo ship</summary>
    CargoHazardC = 73,
    /// <summary>Cargo ship</summary>
    CargoHazardD = 74,
    /// <summary>Tanker ship</summary>
    Tanker = 80,
    /// <summary>Tanker ship</summary>
    TankerHazardA = 81,
    /// <summary>Tanker ship</summary>
    TankerHazardB = 82,
    /// <summary>Tanker ship</summary>
    TankerHazardC = 83,
    /// <summary>Tanker ship</summary>
    TankerHazardD = 84,
    /// <summary>Other</summary>
    Other = 90,
    /// <summary>Other</summary>
    OtherHazardA = 91,
    /// <summary>Other</summary>
    OtherHazardB = 92,
    /// <summary>Other</summary>
    OtherHazardC = 93,
    /// <summary>Other</summary>
    OtherHazardD = 94,
  }
}
