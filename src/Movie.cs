using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the scripted movies. A movie is found by its object's name ("31Movie", "StandartMovie");
/// Init keeps it reachable by that name even while its object is hidden.
/// </summary>
public class Movie : MonoBehaviour {
    static Dictionary<string, Movie> movies = new Dictionary<string, Movie>();

    /// <summary>
    /// Set once the movie has played to its end or was skipped.
    /// </summary>
    public bool IsShown;
    /// <summary>
    /// Set while the movie plays.
    /// </summary>
    protected bool started;

    /// <summary>
    /// The movie registered under the name, else the movie on the active object of that name.
    /// </summary>
    public static Movie GetMovie(string name)
    {
        Movie movie;
        if (movies.TryGetValue(name, out movie) && movie != null)
            return movie;
        GameObject go = GameObject.Find(name);
        return go != null ? go.GetComponent<Movie>() : null;
    }

    /// <summary>
    /// Hides and destroys the movie at once, so GetMovie no longer finds it in this frame.
    /// </summary>
    public static void DestroyMovie(string name)
    {
        Movie movie = GetMovie(name);
        movies.Remove(name);
        if (movie != null) {
            movie.gameObject.SetActive(false);
            Destroy(movie.gameObject);
        }
    }

    public static void StartMovie(string name)
    {
        Movie movie = GetMovie(name);
        if (movie != null)
            movie.StartMovie();
    }

    /// <summary>
    /// Shows the movie's object (a movie may hide itself until it starts) and marks it playing.
    /// </summary>
    public virtual void StartMovie()
    {
        gameObject.SetActive(true);
        started = true;
    }

    protected void Init()
    {
        movies[name] = this;
    }

    protected void EndPlay()
    {
        started = false;
        IsShown = true;
    }
}
