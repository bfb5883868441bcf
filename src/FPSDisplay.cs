/*
 * Shows the average frames per second in a UILabel, coloured by threshold, followed by the lowest
 * and highest frame times in ms from a 60-frame ring buffer. It also draws those frame times as a
 * graph through a LineRenderer on the same object. The average is recomputed once per
 * updateInterval.
 */
using UnityEngine;

public class FPSDisplay :MonoBehaviour {
	public float	updateInterval 	= 0.5F;
	const int kHistorySize = 60;
	float[]	m_afMsHistory = new float[kHistorySize];
	float 	accum; // Time accumulated over the interval
	int 	frames; // Frames drawn over the interval
	float 	timeleft; // Left time for current interval
	
	LineRenderer line;
	
	UILabel label;
	
	float 	avgFPS;
	
	int		m_nStartIndex = 0;
	
	void  Start()
	{
		label = GetComponent<UILabel>();
		timeleft = updateInterval;
		
		line = GetComponent<LineRenderer>();
		line.SetWidth (0.05f, 0.05f);
        line.SetVertexCount (kHistorySize);
	}
	
	
	void  Update()
	{
		accum += Time.deltaTime;
		++frames;
		
		timeleft -= Time.deltaTime;
		
		if( timeleft <= 0.0 )
		{
			// Example: 30 frames in 0.5 s gives 60 FPS. Until the first interval ends, the value
			// stays 0 and the label shows red.
			avgFPS = frames / accum;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
		
		label.text = "FPS: " + avgFPS.ToString("0.0");

		if (avgFPS < 10)
		{
			label.color = Color.red;
		}
		else if (avgFPS < 30)
		{
			label.color = Color.yellow;
		}
		else
		{
			label.color = Color.green;
		}

		//Graph
		//Record the current frame rate.
		m_afMsHistory[m_nStartIndex] = Time.deltaTime * 1000;
		// After this step the index points at the oldest sample, so the loop below walks from
		// oldest to newest.
		m_nStartIndex = (m_nStartIndex + 1) % kHistorySize;
		
		int bufferIndex = m_nStartIndex;
		
		float fMsLow = 9999;
		float fMsHigh = 0;
		
		// Each sample is spaced 0.05 units apart on x and raised 0.05 units per ms; for example,
		// 16.7 ms sits about 0.83 units up.
		for (int i = 0; i < kHistorySize; ++i)
        {
			Vector3 targetPos = transform.position;
			targetPos.x += 0.05f * i;
			targetPos.y += 0.05f * m_afMsHistory[bufferIndex];

			line.SetPosition(i, targetPos);

			
			//Go to the next element, so we can process them in time order.
			bufferIndex = (bufferIndex + 1) % kHistorySize;
			
			// Because the index has already advanced, the min/max pass still visits each of the 60
			// entries once. The zero-filled entries make msLow 0 until the buffer fills.
			if (fMsLow > m_afMsHistory[bufferIndex])
			{
				fMsLow = m_afMsHistory[bufferIndex];
			}
			
			if (fMsHigh < m_afMsHistory[bufferIndex])
			{
				fMsHigh = m_afMsHistory[bufferIndex];
			}
        }
		
		label.text += "\nmsLow: " + fMsLow.ToString("0.00");
		
		label.text += "\nmsHigh: " + fMsHigh.ToString("0.00");
	}
}
