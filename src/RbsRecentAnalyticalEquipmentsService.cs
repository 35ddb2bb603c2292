/*
 * Gives the recent analytical equipment service its extra-data object, and passes the open
 * document's selection and the caller's list to Module1.bvg when a document is open.
 */
namespace UIFrameworkServices
{
  public class RbsRecentAnalyticalEquipmentsService : RecentItemService
  {
    public override void initExtraData()
    {
      mExtraData = new RecentServiceExtraData();
    }

    public static unsafe void getSelectedAnalyticalEquipmentIds(ElementIdList* elemArr)
    {
      var pDoc = Module1.desktopGetADocument();
      if (pDoc != null)
      {
        var pSelection = (Selection*)Module1.bvf(pDoc);
        Module1.bvg(pSelection, elemArr);
      }
    }
  };
}
