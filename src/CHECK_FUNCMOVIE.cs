/// <summary>A movie's check of its special functions (skip and fade buttons); true asks the movie to end.</summary>
public delegate bool CHECK_FUNCMOVIE(CMovie.eMOVIE_EXTFUNC mode);
