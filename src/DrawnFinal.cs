/*
 * Paints into a copy of a sprite's texture at the mouse or at a pen transform, in modes that
 * reveal a cover texture, stamp a texture, erase or paint a colour. Start, and Update whenever the
 * cover's size differs from the canvas, build eraseTex and show it through a new sprite. Each
 * Update maps the point to pixels, joins it to the previous point and rewrites the pixels near
 * that segment, with inReset starting a fresh stroke. Afterwards it compares the canvas with
 * coverTex through checkFill; once the canvas is filled it can switch to pen1 and DEL and then
 * test for erasure with checkClear.
 */
using UnityEngine;

public class DrawnFinal : MonoBehaviour {
	/// <summary>
	/// TEXT reveals coverTex, ADDTEXT stamps muc, DEL erases, YELLOWBOUND and INVISIONBOUND paint
	/// myColor with shaded edges, BIGCO triples the reach, and SEVEL gets a random myColor every
	/// 0.05 s; CO, BIGCO and SEVEL share the plain painting branch.
	/// </summary>
	public enum MODE {
		TEXT,
		ADDTEXT,
		CO,
		BIGCO,
		DEL,
		SEVEL,
		YELLOWBOUND,
		INVISIONBOUND
	}

    public MODE mode;
	/// <summary>
	/// Brush radius in pixels; the painting modes touch pixels within R+1 of the stroke and shift
	/// the mapped point down and left by R/2.
	/// </summary>
	public int R = 30;

    [Header("4 add(add text)")]
    public Texture2D muc;

    [Header("4 drawn(-_-)")]
    public Texture2D coverTex;

    [Header("just active if things active:")]
    public GameObject[] thing2Checks;
    public Color myColor;

    /// <summary>
    /// When set, it is drawn at on every frame without a mouse press; when null, the mouse is used
    /// while the left button is held.
    /// </summary>
    public Transform pen;
	public Transform pen1;

	Vector3 adjust;
    SpriteRenderer render;
    /// <summary>
    /// The texture actually shown and painted; currentTex is only its starting image.
    /// </summary>
    Texture2D eraseTex;
    Texture2D currentTex;
	bool isClear;
	bool isFill;

	Vector3 from;
	Vector3 to;
	/// <summary>
	/// True means the next drawn point starts a new stroke rather than joining the last one.
	/// </summary>
	bool inReset = true;
	public GameObject winEffect;
	public GameObject myPen;
	public GameObject effect;
	/// <summary>
	/// Pixels per world unit used by the painting modes; ADDTEXT and the sprite itself use 100.
	/// </summary>
	public int fixCicle;

	bool checkClear1 = false;
	bool checkEnd = false;
	int dem;
	void Start () {
		isFill = false;
		checkEnd = false;
		checkClear1 = false;
        myColor.a = 1;
        render = GetComponent<SpriteRenderer>();
        // With no sprite, the canvas is a white image the size of the cover at alpha 0.002, which
        // counts as clear for checkClear (limit 0.02) and is skipped by the colour modes, which
        // only write over alpha above 0.1.
        if (render.sprite == null && coverTex != null)
        {
            currentTex = new Texture2D(coverTex.width, coverTex.height);
            for (int i = 0; i < coverTex.width; i++)
            {
                for (int j = 0; j < coverTex.height; j++)
                {
                    currentTex.SetPixel(i, j, new Color(1, 1, 1, 0.002f));
                }
            }
            currentTex.Apply();
        }
        else
        {
            currentTex = render.sprite.texture;
            currentTex.Apply();
        }

        if (eraseTex == null)
        {
            eraseTex = new Texture2D(currentTex.width, currentTex.height);
        }

        // Copying into a new texture means painting never writes into the sprite's own texture;
        // GetPixels needs that texture to be readable.
        eraseTex.SetPixels(currentTex.GetPixels());
        eraseTex.Apply();

        // Sprite.Create defaults to 100 pixels per unit, which is why a world offset times 100
        // plus half the size gives a pixel index.
        render.sprite = Sprite.Create(eraseTex, new Rect(0, 0, currentTex.width, currentTex.height), new Vector2(0.5f, 0.5f));
		// Repeats every 0.05 s; only SEVEL mode acts on it.
		InvokeRepeating ("changeMyColor", 0.05f, 0.05f);
		Debug.Log ("Color:" + eraseTex.GetPixel (0, 0));
	}
	public void setAdjust(Vector3 v){
		adjust = v;
	}

    public void setCoverText(Texture2D cover)
    {
        isFill = false;
        coverTex = cover;
    }

    /// <summary>
    /// Sets the stroke start to the pointer at 10 pixels per world unit, less R/2. Example: 0.5
    /// units right of the centre on a 512-wide canvas with R 30 gives 5 + 256 - 15 = 246.
    /// </summary>
    public void setCanClear(bool bo)
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        worldPoint -= transform.position;
        int x1 = (int)(worldPoint.x * 10) + eraseTex.width / 2 - R / 2;
        int y1 = (int)(worldPoint.y * 10) + eraseTex.height / 2 - R / 2;
        from.x = x1;
        from.y = y1;
    }

    /// <summary>
    /// The same as setCanClear, but at 100 pixels per unit, matching the sprite's scale.
    /// </summary>
    public void setCanFill(bool bo)
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        worldPoint -= transform.position;
        int x1 = (int)(worldPoint.x * 100) + eraseTex.width / 2 - R / 2;
        int y1 = (int)(worldPoint.y * 100) + eraseTex.height / 2 - R / 2;
        from.x = x1;
        from.y = y1;
    }

	/// <summary>
	/// The next segment starts at v unless inReset replaces it.
	/// </summary>
	public void setFrom(Vector3 v){
		from = v;
	}

	/// <summary>
	/// A null array allows drawing and an empty one forbids it; otherwise one active listed object
	/// is enough.
	/// </summary>
	bool checkActive(){
		if (thing2Checks == null) {
			return true;
		}
		foreach (GameObject g in thing2Checks) {
			if (g.activeSelf) {
				return true;
			}
		}
		return false;
	}

	void Update () {
        // Setting a differently sized cover rebuilds the blank canvas at that size and swaps in a
        // new sprite, so any earlier paint is lost.
        if(coverTex != null && (coverTex.width != currentTex.width || coverTex.height != currentTex.height))
        {
            currentTex = new Texture2D(coverTex.width, coverTex.height);
            for (int i = 0; i < coverTex.width; i++)
            {
                for (int j = 0; j < coverTex.height; j++)
                {
                    currentTex.SetPixel(i, j, new Color(1, 1, 1, 0.002f));
                }
            }
            currentTex.Apply();
            Destroy(eraseTex);
            eraseTex = null;
            if (eraseTex == null)
            {
                eraseTex = new Texture2D(currentTex.width, currentTex.height);
            }

            eraseTex.SetPixels(currentTex.GetPixels());
            eraseTex.Apply();

            render.sprite = Sprite.Create(eraseTex, new Rect(0, 0, currentTex.width, currentTex.height), new Vector2(0.5f, 0.5f));
            InvokeRepeating("changeMyColor", 0.05f, 0.05f);
        }
		
        // Everything below, including the fill and clear checks, is skipped while checkActive
        // fails.
        if(!checkActive()){
			return;
		}
		// Releasing the button marks inReset, so the next press begins its own stroke instead of
		// drawing a line from where the last one ended.
		if(((pen == null) && !Input.GetMouseButton(0)))
		{
			if (!inReset) {
				inReset = true;
			}
			return;
		}

        if (mode == MODE.ADDTEXT)
        {
			Vector3 worldPoint;
			if (pen == null) {
				worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			} else {
				worldPoint = pen.transform.position;
			}

			worldPoint -= transform.position;
			// There is no R/2 offset here, so the stamp is centred on the point; the clamp allows
			// x to equal the width, where the stamp width drops to 0.
			int x = (int)(worldPoint.x * 100) + eraseTex.width / 2;
            int y = (int)(worldPoint.y * 100) + eraseTex.height / 2;
            x = Mathf.Clamp(x, 0, eraseTex.width);
            y = Mathf.Clamp(y, 0, eraseTex.height);
            // Clamped to the pixels between x and the texture edges, so the centred stamp stays on
            // the canvas; a point beyond an edge stamps nothing.
            int width = Mathf.Clamp(muc.width, 0, Mathf.Min(eraseTex.width - x, 2 * x));
            int height = Mathf.Clamp(muc.height, 0, Mathf.Min(eraseTex.height - y, 2 * y));
            Debug.Log(width + "," + height);
            // The bottom-left width-by-height block of muc is used, so a clipped stamp shows muc's
            // lower-left part; a 64 by 64 stamp at x 10 gets width min(64, 20) = 20.
            Color[] muc_color = muc.GetPixels(0, 0, width, height, 0);
            Color[] save_muc_color = eraseTex.GetPixels(x - width/2, y - height/2, width, height, 0);
			// Both arrays have the same size and row order, so index i names the same pixel; only
			// fully transparent stamp pixels keep the canvas colour, and any other alpha replaces
			// it outright.
			for (int i = 0; i < muc_color.Length; i++) {
				if(muc_color[i].a == 0){
					muc_color [i] = save_muc_color [i];
				}
			}
            eraseTex.SetPixels(x - width/2, y - height/2, width, height, muc_color, 0);
            eraseTex.Apply();
        }
        else
        {
			Vector3 worldPoint;
			if (pen == null) {
				worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			} else {
				worldPoint = pen.transform.position;
			}

			worldPoint -= transform.position;
            // The brush centre sits R/2 pixels left of and below the true point, since to is
            // offset before the radius is applied.
            int x1 = (int)(worldPoint.x * fixCicle) + eraseTex.width / 2 - R / 2;
            int y1 = (int)(worldPoint.y * fixCicle) + eraseTex.height / 2 - R / 2;
			to.x = x1;
			to.y = y1;
			// The first point of a stroke makes a zero-length segment, so a single dot is painted.
			if (inReset) {
				from.x = to.x;
				from.y = to.y;
				inReset = false;
			}
            float inRadius = mode == MODE.BIGCO ? R * 3 + 1 : R;
            // Bounding box of the segment, widened by R and clipped to the texture. From (100,100)
            // to (140,110) with R 30 gives x 70..170 and y 70..140, so width 100 and height 70.
            // BIGCO widens it by its reach, 3R+1, instead.
            int minY = (int)Mathf.Clamp(Mathf.Min(from.y, to.y) - inRadius, 0, eraseTex.height);
            int minX = (int)Mathf.Clamp(Mathf.Min(from.x, to.x) - inRadius, 0, eraseTex.width);
            float maxY = Mathf.Clamp(Mathf.Max(from.y, to.y) + inRadius, 0, eraseTex.height);
            float maxX = Mathf.Clamp(Mathf.Max(from.x, to.x) + inRadius, 0, eraseTex.width);
            int width = (int)(maxX - minX);
            int height = (int)(maxY - minY);
            // Squared distances are compared to avoid a square root per pixel: R 30 gives 961, and
            // BIGCO gives 91 squared, 8281.
            float sR1 = (R + 1)*(R + 1);
            if(mode == MODE.BIGCO){
            	sR1 = (R*3 + 1)*(R*3 + 1);
            }
            // Update keeps the canvas at the cover's size, so the same rectangle is valid in
            // coverTex; outside TEXT both names refer to one array.
            Color[] color_old = eraseTex.GetPixels(minX, minY, width, height, 0);
            Color[] color_old_cover = color_old;
            if (mode == MODE.TEXT)
            {
                color_old_cover = coverTex.GetPixels(minX, minY, width, height, 0);
            }
            // TEXT never reassigns this, so wherever the cover is fully transparent the canvas
            // becomes transparent black.
            Color color = new Color(0, 0, 0, 0);
            Vector2 minVector = new Vector2(minX, minY);
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Each pixel is measured from its centre to the nearest point of the segment,
                    // so the painted area is a capsule of radius R+1.
                    Vector2 currentPoint = new Vector2(j, i) + minVector;
                    Vector2 currentPointCenter = currentPoint + new Vector2(0.5f, 0.5f);
                    float alpha = (currentPointCenter - NearestPointStrict(from, to, currentPointCenter)).sqrMagnitude;
					if (alpha > sR1) {
						continue;
					}
                    switch (mode)
                    {
                        // Hard edge: every pixel in range takes the cover colour, with no falloff.
                        case MODE.TEXT:
                            if (color_old_cover[i * width + j].a != 0)
                            {
                                color_old[i * width + j] = color_old_cover[i * width + j];
                            }
                            else
                            {
                                color_old[i * width + j] = color;
                            }
                            break;
                        // Pixels in range become fully transparent white.
                        case MODE.DEL:
                            color = new Color(1, 1, 1, 0);
                            alpha = GaussFalloff(Mathf.Sqrt(alpha), R);
                            if (alpha <= 0)
                            {
                                color = color_old[i * width + j];
                            }
                            color_old[i * width + j] = color;
                            break;
                        // GaussFalloff drops below 0.05 once the distance passes about 0.76 R, so
                        // with R 30 the band beyond roughly 23 pixels turns yellow and the inside
                        // takes myColor; a pixel that ColorDes.Compare matches with myColor keeps
                        // myColor.
                        case MODE.YELLOWBOUND:
                            myColor.a = 1;
                            color = myColor;
                            color.a = 1;
                            alpha = GaussFalloff(Mathf.Sqrt(alpha), R);
                            if (alpha > 0)
                            {
                                if (ColorDes.Compare(color_old[i * width + j], myColor))
                                {
                                }
                                else if (alpha < 0.05)
                                {
                                    color = Color.yellow;
                                }
                            }
                            else
                            {
                                color = color_old[i * width + j];
                            }
                            // Only pixels already above alpha 0.1 are written, so paint stays on
                            // visible parts and the blank 0.002 canvas is untouched.
                            if (color_old[i * width + j].a > 0.1f)
                            {
                                color_old[i * width + j] = color;
                            }
                            break;
                        // Falloff gives 0.8 at about 0.24 R and 0.3 at about 0.52 R; with R 30
                        // that means myColor within about 7 pixels, the colour lightened by 0.1 at
                        // alpha 0.8 out to about 16, and lightened by 0.2 at alpha 0.5 beyond
                        // that. A pixel matching myColor goes through ColorDes.ColorFaceUp
                        // instead.
                        case MODE.INVISIONBOUND:
                            myColor.a = 1;
                            color = myColor;
                            color.a = 1;
                            alpha = GaussFalloff(Mathf.Sqrt(alpha), R);
                            if (alpha > 0)
                            {
                                if (ColorDes.Compare(color_old[i * width + j], myColor))
                                {
                                    color = ColorDes.ColorFaceUp(color);
                                }
                                else
                                {
                                    if (alpha < 0.8f)
                                    {
                                        color.r = myColor.r + 1f / 10f;
                                        color.g = myColor.g + 1f / 10f;
                                        color.b = myColor.b + 1f / 10f;
                                        color.a = 0.8f;
                                    }
                                    if (alpha < 0.3f)
                                    {
                                        color.r = myColor.r + 2f / 10f;
                                        color.g = myColor.g + 2f / 10f;
                                        color.b = myColor.b + 2f / 10f;
                                        color.a = 0.5f;
                                    }
                                }
                            }
                            else
                            {
                                color = color_old[i * width + j];
                            }
                            if (color_old[i * width + j].a > 0.1f)
                            {
                                color_old[i * width + j] = color;
                            }
                            break;
                        // Used by CO, BIGCO and SEVEL: opaque myColor over every visible pixel in
                        // range.
                        default:
                            color = myColor;
                            color.a = 1;
                            alpha = GaussFalloff(Mathf.Sqrt(alpha), R);
                            if (alpha <= 0)
                            {
                                color = color_old[i * width + j];
                            }
                            if (color_old[i * width +j].a > 0.1f)
                            {
                                color_old[i * width + j] = color;
                            }
                            break;
                    }
                }
            }
            // Writing back the whole block and moving from to to lets the next frame continue the
            // line from this point.
            eraseTex.SetPixels(minX, minY, width, height, color_old, 0);
            eraseTex.Apply();
			from = to;
        }
			// Until the cover is filled, checkFill runs on every drawing frame. Once it is,
			// checkEnd flips; with pen1 set, the pen switches to it and Wait turns on DEL half a
			// second later. After that, checkClear runs until the canvas is erased.
			if (!checkEnd) {
				if (!isFill) {
						checkFill ();
					} else {
					checkEnd = true;
					if (pen1 != null) {
						pen = pen1;
						Invoke ("Wait", 0.5f);
					}
					}
			} else {
				if (!isClear) {
						checkClear ();
					} else {
					if (!checkClear1) {
						checkClear1 = true;
						}
					}
			}
	}
	public void Wait(){
		mode = MODE.DEL;
	}
    /// <summary>
    /// The three-argument Color is opaque, so each tick gives a random opaque colour.
    /// </summary>
    private void changeMyColor()
    {
        if (mode == MODE.SEVEL)
        {
            myColor = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
        }
    }

    /// <summary>
    /// Resets the canvas to the same near-transparent white that the blank canvas starts with.
    /// </summary>
    public void clearEraseTex()
    {
        Color color_old = new Color(1, 1, 1, 0.002f);
        for (int i = 0; i < eraseTex.height; i++)
        {
            for (int j = 0; j < eraseTex.width; j++)
            {
                eraseTex.SetPixel(j, i, color_old);
            }
        }
        eraseTex.Apply();
    }

    /// <summary>
    /// Samples a grid whose steps are a tenth of each size, 100 points on a 500 by 500 canvas (0,
    /// 50, ... 450); one point above alpha 0.02 means not clear. When the canvas is clear, it is
    /// also wiped.
    /// </summary>
    public bool checkClear()
    {
        int stepX = eraseTex.width / 10;
        int stepY = eraseTex.height / 10;
        isClear = true;
        for (int i = 0; i < eraseTex.width; i += stepX)
        {
            for (int j = 0; j < eraseTex.height; j += stepY)
            {
                if (eraseTex.GetPixel(i, j).a > 0.02f)
                {
                    isClear = false;
                    return false;
                }
            }
        }
        clearEraseTex();
        return true;
    }
    /// <summary>
    /// Over the same grid, counts the points where the cover is visible and those where the canvas
    /// differs; with 40 such points, 4 mismatches (0.1) pass and 5 (0.125) fail. On a pass the
    /// cover is copied over the canvas, winEffect spawns at the origin, myPen is hidden and the
    /// stroke resets. Without a cover it returns false and leaves isFill unchanged.
    /// </summary>
    public bool checkFill()
    {
        if (coverTex == null)
        {
            return false;
        }
        int stepX = eraseTex.width / 10;
        int stepY = eraseTex.height / 10;
        isFill = true;
        int unfilled_area = 0;
        int all_pixel = 0;
        for (int i = 0; i < eraseTex.width; i += stepX)
        {
            for (int j = 0; j < eraseTex.height; j += stepY)
            {
                if (coverTex.GetPixel(i,j).a > 0.02f) {
                    all_pixel++;
                    if (eraseTex.GetPixel(i, j) != coverTex.GetPixel(i, j))
                    {
                        unfilled_area++;
                    }
                }
            }
        }
        // If no sampled cover point is visible, the share is 0/0, NaN, which fails the test, so
        // the cover counts as filled.
        float unfilled_share = (float)unfilled_area/all_pixel;
        if (unfilled_share > 0.1f)
        {
            isFill = false;
            return false;
        }
        eraseTex.SetPixels(coverTex.GetPixels());
        eraseTex.Apply();
        isFill = true;
        if (isFill)
        {
			if (winEffect != null) {
				Instantiate (winEffect, Vector3.zero, Quaternion.identity);
			}
			if (myPen != null) {
				myPen.transform.position = Vector3.zero;
				myPen.SetActive (false);
			}
			inReset = true;
        }
        return true;
    }
    /// <summary>
    /// Called only with a non-zero vector, as NearestPointStrict returns early on length 0.
    /// </summary>
    private static Vector2 Normalize(Vector2 p)
    {
        return p / p.magnitude;
    }
    /// <summary>
    /// Distance 0 gives about 0.94, R/2 about 0.33 and R about 0.0026.
    /// </summary>
    private static float GaussFalloff(float distance, float inRadius)
    {
        return Mathf.Clamp01(Mathf.Pow(360, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));
    }
    /// <summary>
    /// Projects the point onto the segment and clamps it to the segment's length, so points beyond
    /// an end map to that end: from (0,0) to (10,0), the point (15,3) gives (10,0).
    /// </summary>
    private static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
    {
        Vector2 lineDirection = lineEnd - lineStart;
        // A segment of length 0, as on a stroke's first frame or with the pointer held still, is
        // its start point.
        if (lineDirection.sqrMagnitude == 0)
        {
            return lineStart;
        }
        Vector2 lineDirectionNormalized = Normalize(lineDirection);
        float closestPoint = Vector2.Dot(point - lineStart, lineDirectionNormalized) / Vector2.Dot(lineDirectionNormalized, lineDirectionNormalized);
        return lineStart + Mathf.Clamp(closestPoint, 0.0f, lineDirection.magnitude) * lineDirectionNormalized;
    }

	/// <summary>
	/// Makes the next drawn point start a new stroke.
	/// </summary>
	public void Reset(){
		inReset = true;
	}

    /// <summary>
    /// Copies the input pixel by pixel onto the canvas from its bottom-left corner; before Start
    /// has built the canvas, the input is shown as its own sprite instead.
    /// </summary>
    public void changeAllText(Texture2D inputText)
    {
        if (eraseTex != null)
        {
            for (int i = 0; i < inputText.width; i++)
            {
                for (int j = 0; j < inputText.height; j++)
                {
                    eraseTex.SetPixel(i, j, inputText.GetPixel(i, j));
                }
            }
            eraseTex.Apply();
        }
        else
        {
            SetText(Sprite.Create(inputText, new Rect(0, 0, inputText.width, inputText.height), new Vector2(0.5f, 0.5f)));
        }
    }

    public void SetText(Sprite inputSprite)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = inputSprite;
    }
    /// <summary>
    /// Destroys the whole GameObject, this canvas included.
    /// </summary>
    public void VisibleAnimator()
    {
        Destroy(gameObject);
    }
}
