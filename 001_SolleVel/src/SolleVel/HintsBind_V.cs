/*
 * Fills every HintsBind field by walking fixed child names under the prefab: the four popup panels
 * sit under obj_popup, while obj_hint, obj_loading and obj_movie are direct children of the root.
 * Transform.Find returns null for a missing name, so a renamed node makes the next .gameObject or
 * Find call throw, whereas a missing component only leaves the field null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
   public class HintsBind_V:HintsBind
   {
      public HintsBind_V(GameObject prefab) : base(prefab)
      {
      }

      /// <summary>
      /// Runs the base binding first, then assigns these fields.
      /// </summary>
      public override void BindPrefab()
      {
         base.BindPrefab();
         obj_popup = prefab.transform.Find("obj_popup").gameObject;
         obj_copyCode= prefab.transform.Find("obj_popup").Find("obj_copyCode").gameObject;
         // The code label lies one level deeper, inside the panel's frame node.
         text_code= prefab.transform.Find("obj_popup").Find("obj_copyCode").Find("frame").Find("text_code").GetComponent<Text>();
         obj_select=prefab.transform.Find("obj_popup").Find("obj_select").gameObject;
         text_content= prefab.transform.Find("obj_popup").Find("obj_select").Find("text_content").GetComponent<Text>();
         // obj_no and the yes label both sit under the panel's btn node, the label inside its own
         // yes child.
         obj_no= prefab.transform.Find("obj_popup").Find("obj_select").Find("btn").Find("obj_no").gameObject;
         text_yes=prefab.transform.Find("obj_popup").Find("obj_select").Find("btn").Find("yes").Find("text_yes").GetComponent<Text>();
         obj_progress=prefab.transform.Find("obj_popup").Find("obj_progress").gameObject;
         text_progressB= prefab.transform.Find("obj_popup").Find("obj_progress").Find("BG").Find("text_progressB").GetComponent<Text>();
         img_progress= prefab.transform.Find("obj_popup").Find("obj_progress").Find("BG").Find("img_progress").GetComponent<Image>();
         // text_progressW is a child of img_progress, while text_progressB is its sibling under
         // BG; both get the same percent text.
         text_progressW= prefab.transform.Find("obj_popup").Find("obj_progress").Find("BG").Find("img_progress").Find("text_progressW").GetComponent<Text>();
         text_progressHint= prefab.transform.Find("obj_popup").Find("obj_progress").Find("text_progressHint").GetComponent<Text>();
         obj_closeProgress = prefab.transform.Find("obj_popup").Find("obj_progress").Find("obj_closeProgress").gameObject;
         obj_inputPop= prefab.transform.Find("obj_popup").Find("obj_inputPop").gameObject;
         text_inputTitle= prefab.transform.Find("obj_popup").Find("obj_inputPop").Find("text_inputTitle").GetComponent<Text>();
         inpt_inputContent= prefab.transform.Find("obj_popup").Find("obj_inputPop").Find("inpt_inputContent").GetComponent<InputField>();
         // text_inputHints is nested inside the input field itself.
         text_inputHints = prefab.transform.Find("obj_popup").Find("obj_inputPop").Find("inpt_inputContent").Find("text_inputHints").GetComponent<Text>();
         btn_inputConfirm=prefab.transform.Find("obj_popup").Find("obj_inputPop").Find("btn_inputConfirm").GetComponent<Button>();
         text_inputConfirm= prefab.transform.Find("obj_popup").Find("obj_inputPop").Find("btn_inputConfirm").Find("text_inputConfirm").GetComponent<Text>();
         // Toast, loading and movie nodes are outside obj_popup, so SetPopState toggling that root
         // leaves them alone.
         obj_hint = prefab.transform.Find("obj_hint").gameObject;
         text_hint= prefab.transform.Find("obj_hint").Find("Image").Find("text_hint").GetComponent<Text>();
         obj_loading = prefab.transform.Find("obj_loading").gameObject;
         obj_movie = prefab.transform.Find("obj_movie").gameObject;
         // All video widgets hang under obj_movie's movie child.
         rimg_moviePreview = prefab.transform.Find("obj_movie").Find("movie").Find("rimg_moviePreview").GetComponent<RawImage>();
         obj_playerIcon = prefab.transform.Find("obj_movie").Find("movie").Find("obj_playerIcon").gameObject;
         btn_movieClose= prefab.transform.Find("obj_movie").Find("movie").Find("btn_movieClose").GetComponent<Button>();
         text_movieProgress=prefab.transform.Find("obj_movie").Find("movie").Find("text_movieProgress").GetComponent<Text>();
      } 
   }
}
