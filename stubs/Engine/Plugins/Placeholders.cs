// Stands in for plug-in namespaces the game imports but takes no type from: PlayFab (PlayFab.ClientModels),
// SimpleJSON and EasyTouch (HedgehogTeam.EasyTouch). One internal placeholder each so the `using` lines compile.
namespace PlayFab.ClientModels { internal static class Placeholder { } }
namespace SimpleJSON { internal static class Placeholder { } }
namespace HedgehogTeam.EasyTouch { internal static class Placeholder { } }
