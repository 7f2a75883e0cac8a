/*
 * Runs a paged menu by switching bool parameters on five Animators: Start shows the screen panel
 * and hides the left button and pages one to three, the right and PreviousPage handlers only
 * change PageIndex, and Update applies the matching visibility every frame. Most handlers also
 * reset Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
    /// <summary>
    /// Read every frame by Update; only the values 1 to 4 trigger a branch, and any other value
    /// leaves the Animators unchanged.
    /// </summary>
    public int PageIndex;
    public Animator oneanim, twoanim,threanim,lefta,screena;
    public int SceneIndex;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        ShowscrpageAnimator(screena);
        HideltpageAnimator(lefta);
        HideonepageAnimator(oneanim);
        HidetwopageAnimator(twoanim);
        HidethrpageAnimator(threanim);
	}
	public void livemaker(){
			Time.timeScale = 1;}
    public void overs(){Application.Quit();}
    public void skipa()
    {
        Time.timeScale = 1;
		 print("skip");
        HidescrepageAnimator(screena);
    }
    public void showmenu()
    {
        Time.timeScale = 1;
		print("show");
		ShowscrpageAnimator(screena);
    }
    public void right()
    {
        Time.timeScale = 1;
		 // No bound check; for example, pressing right on page 3 gives 4, which Update then wraps.
		 PageIndex++;
        print(PageIndex);
    }
    public void PreviousPage()
    {
        Time.timeScale = 1;
		 PageIndex--;
        print(PageIndex);
    }

    // Update is called once per frame
    void Update () {
       if (PageIndex == 1)
       {
           HideltpageAnimator(lefta);
           ShowonepageAnimator(oneanim); 
           HidetwopageAnimator(twoanim);
           HidethrpageAnimator(threanim);
           // Reassigning the same value has no effect; Update re-sends the same bools every frame
           // while the page stays at 1.
           PageIndex = 1;
        }
          if (PageIndex == 2)
        {
            ShowltpageAnimator(lefta);
            HideonepageAnimator(oneanim);
            ShowtwopageAnimator(twoanim);
            HidethrpageAnimator(threanim);
            PageIndex = 2;
        }

          if (PageIndex == 3)
        {
            ShowltpageAnimator(lefta);
            HideonepageAnimator(oneanim);
            HidetwopageAnimator(twoanim);
            ShowthrpageAnimator(threanim);
            PageIndex = 3;
        }
        // Checked after the other pages, so a value of 4 becomes 1 and hides the screen panel this
        // frame. Page one's Animators are only set on the next frame.
        if (PageIndex == 4) {
            PageIndex = 1;
            HidescrepageAnimator(screena);
        }
	}
    /// <summary>
    /// Each helper sets one named bool on the Animator passed in; the parameter shadows the field
    /// of the same name.
    /// </summary>
    public void HideonepageAnimator(Animator oneanim){
    oneanim.SetBool("Show1",false);
    }
    public void ShowonepageAnimator(Animator oneanim){
    oneanim.SetBool("Show1",true);
    }
    public void HidetwopageAnimator(Animator twoanim){
    twoanim.SetBool("Show2",false);
    }
    public void ShowtwopageAnimator(Animator twoanim){
    twoanim.SetBool("Show2",true);
    }
    public void HideltpageAnimator(Animator lefta){
    lefta.SetBool("Showbn",false);
    }
    public void ShowltpageAnimator(Animator lefta){
    lefta.SetBool("Showbn",true);
    }
    public void HidethrpageAnimator(Animator threanim){
    threanim.SetBool("Show3",false);
    }
    public void ShowthrpageAnimator(Animator threanim){
    threanim.SetBool("Show3",true);
    }
	 public void HidescrepageAnimator(Animator screena){
		screena.SetBool("scshow3",false);
 }
    public void ShowscrpageAnimator(Animator screena){
    screena.SetBool("scshow3",true);
    }
}
