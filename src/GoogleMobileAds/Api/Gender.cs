namespace GoogleMobileAds.Api {
  using System;

  // Enum representing the Gender for correct targeting.
  public enum Gender {
    /// <summary>
    /// Unknown = 0 is also the value of an unset field.
    /// </summary>
    Unknown = 0,
    Male = 1,
    Female = 2
  }
}
