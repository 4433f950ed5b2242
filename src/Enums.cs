/// <summary>
/// Bomb kinds, numbered 1 to 4 in the order of the interface hints: blue, red, green, yellow.
/// </summary>
public enum BOMB_TYPE {
	DEFAULT = 0,
	NORMAL = 1,
	DOUBLE = 2,
	STRONG = 3,
	VACUUM = 4
}

/// <summary>
/// Beam kinds, numbered by strength: a bomb cuts a beam whose number is at most its break force.
/// </summary>
public enum BEAM_TYPE {
	WOOD = 0,
	CONCRETE = 1,
	STEEL = 2,
	INDESTRUCTIBLE = 3
}

public enum ZONE_TYPE {
	DEFAULT,
	RED,
	GREEN,
	GOLD
}

public enum HEIGHT_PLANE_TYPE {
	DEFAULT,
	GREEN,
	GOLD
}

public enum FINGER_PHASE {
	DEFAULT,
	TAP_2D,
	TAP_3D,
	SLIDE
}

public enum PLAYER_PROGRESS_STATE {
	DEFAULT,
	OFFLINE
}
