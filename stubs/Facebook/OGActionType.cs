// Stands in for the Facebook SDK's OGActionType (the kind of an app request); the game passes null.
public class OGActionType
{
}
