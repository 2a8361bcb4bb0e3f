// The BLL classes stand in BLL.Master and are also called as AssetMobileApplication.BLL.Master;
// the second name reaches the same static members. The other namespaces are named by using-lines.
namespace AssetMobileApplication.BLL.Master
{
    public class clsMasters : global::BLL.Master.clsMasters { }
    public class clsAssetDetails : global::BLL.Master.clsAssetDetails { }
}
namespace BLL.Serial_Numbering { }
namespace AssetMobileApplication.DAL { }
namespace AssetMobileApplication.BAL.Master { }
namespace AssetMobileApplication.BAL.Common { }
namespace AssetMobileApplication.BAL.Administration { }
