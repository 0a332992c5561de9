// The top-level name GameEntry is the same record as GameList.GameEntry.
global using GameEntry = GameList.GameEntry;
