/*
 * Builds a snapshot of the player name, gold and owned-car count as a dictionary, and as a JSON
 * string through MiniJSON. A null PlayerInfo is replaced with a new one in the constructor. The
 * dictionary is rebuilt on every read, and the car count comes live from DataModel.Inventory.
 */
using Facebook.MiniJSON;
using System.Collections.Generic;

public class PersonalizationManager
{
  private readonly PlayerInfo playerInfo;
  public PersonalizationManager(PlayerInfo playerInfo)
  {
    if (playerInfo==null)
      playerInfo = new PlayerInfo();
    this.playerInfo = playerInfo;
  }

  public string UserInformation
  {
    get
    {
      return Json.Serialize(UserDictionary);
    }
  }
  public Dictionary<string, object> UserDictionary
  {
    get
    {
      Dictionary<string, object> data = new Dictionary<string, object>();
      data.Add(Constants.Parameters.USER_NAME, playerInfo.PlayerName);
      data.Add(Constants.Parameters.CASH, playerInfo.Gold);
      data.Add(Constants.Parameters.CARS, DataModel.Inventory.boughtCars.Count);
      return data;
    }
  }
  public bool haveCloudInformation=false;

}
