// AchievementUIControl names Protocols.AchievementItem without importing Protocols.
global using AchievementItem = Protocols.AchievementItem;
