return {
	["1001"] = { material = "Hero_Body" },
	["1002"] = { material = "Hero_Cloak" },
	["2001"] = { material = "Monster_Skin" },
	["3001"] = { material = "Crystal_Glow" },
}
