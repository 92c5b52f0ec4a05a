// Stand-in for the movie-ad plug-in, which is not rebuilt. It keeps the ad's status and present
// flags; its show call stands for a movie watched to the end, so it sets both to 1.
using UnityEngine;

public class ADGenerationMovieCode {

	static int status = 0;
	static int present = 0;

	public static void showMovie() {
		Debug.Log("ADGenerationMovieCode.showMovie()");
		status = 1;
		present = 1;
	}

	public static int checkStatus() {
		return status;
	}

	public static void setStatus(int value) {
		status = value;
	}

	public static int checkPresent() {
		return present;
	}

	public static void setPresent(int value) {
		present = value;
	}
}
