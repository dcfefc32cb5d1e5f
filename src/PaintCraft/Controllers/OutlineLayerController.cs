/*
 * Draws the page outline as a black cutout plane sized to the canvas, using the canvas outline
 * material with a smooth-edge cutout shader. Init must run first: it stores the canvas and builds
 * the mesh, renderer, material settings and render targets that the setters and UpdateImmediately
 * then use. UpdateImmediately blurs the current page's outline texture into blit and copies the
 * result into the double-size blit2, which feeds the material's textures. OnDisable destroys the
 * render textures and the blur material.
 */
using PaintCraft.Utils;
using UnityEngine;

namespace PaintCraft.Controllers
{
	public class OutlineLayerController : Singleton<OutlineLayerController> {

        CanvasController canvas;
        public bool needToUpdate;
        public RenderTexture blit;
        public Material mat;

        public RenderTexture blit2;
        public Material mat2;

        public RenderTexture blit3;
        public Material mat3;

        float lineThickness;

        MeshRenderer mr;

		/// <summary>
		/// Minimum cutoff for the filled area.
		/// </summary>
        float minCutoff = 0.02f;
		
		public void Init(CanvasController canvas)
		{
			this.canvas = canvas;
			UpdateMeshSize();
		}
		
		public void SetOutlineSharpness(float sharpness)
		{
			mr.material.SetFloat("_Sharpness", sharpness);
		}
		
        public void SetCutoff(float cutoffMultiplier)
		{
			// The cutoff is lineThickness times the multiplier, floored at minCutoff; e.g.
			// thickness 0.1 and multiplier 0.5 give 0.05, while multiplier 0 gives 0.02.
			mr.material.SetFloat("_Cutoff", lineThickness * cutoffMultiplier > minCutoff ? lineThickness * cutoffMultiplier : minCutoff);
		}
		
        void UpdateMeshSize()
		{
			var meshFilter = gameObject.CreateComponentIfNoExists<MeshFilter>();

            var mesh = PaintCraft.Utils.MeshUtil.CreatePlaneMesh(canvas.Width, canvas.Height);
            
            meshFilter.mesh = mesh;

			mr = gameObject.CreateComponentIfNoExists<MeshRenderer>();
			mr.material = canvas.OutlineMaterial;
			canvas.OutlineMaterial.mainTexture = canvas.OutlineTexture;
			mr.material.shader = Shader.Find("Custom/TransparentCutoutWithSmoothEdges");

            // A page thickness of zero counts as unset, so the book config's default is used.
            if (AppManager.Inst.AppState.CurrentPage.LineThickness != 0)
			{
                lineThickness = AppManager.Inst.AppState.CurrentPage.LineThickness;
            }
			else
			{
				lineThickness = AppManager.Inst.CurrentColoringBookConfig.DefaultLineThickness;
			}
			
			mr.material.SetFloat("_Cutoff", lineThickness);
			mr.material.SetColor("_Color", Color.black);
			// Replaces the _Cutoff just set: a multiplier of 0 always yields minCutoff.
			SetCutoff(0f);

            mat = new Material(Shader.Find("Custom/Blur"));
            // Both targets are square, sized from the width of the renderer material's main
            // texture; blit2 is twice that on each side.
            int resolution = Singleton<OutlineLayerController>.Inst.GetComponent<MeshRenderer>().material.mainTexture.width;
            blit = new RenderTexture(resolution, resolution, 0, RenderTextureFormat.ARGB32);
            blit.filterMode = FilterMode.Bilinear;

            blit2 = new RenderTexture(resolution * 2, resolution * 2, 0);
            blit2.filterMode = FilterMode.Bilinear;
            
            needToUpdate = true;
            GetComponent<MeshRenderer>().material.mainTexture = blit2;

            
            mr.material.SetTexture("_CutTex", blit2);
		}
        public void UpdateImmediately()
        {
            Graphics.Blit(AppManager.Inst.AppState.CurrentPage.OutlineTexture, blit, mat);
            needToUpdate = false;
            Graphics.Blit(blit, blit2);
        }
        void OnDisable()
        {
            Destroy(blit);
            Destroy(blit2);
            Destroy(blit3);
            Destroy(mat);
        }
	}
}
