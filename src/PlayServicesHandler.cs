// Type of AchievementController's unused handler field; nothing calls it.
public class PlayServicesHandler {
}
