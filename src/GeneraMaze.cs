/*
 * Carves a perfect maze of ancho x largo cells (every cell reachable, exactly one path between any
 * two) and hands each wall left standing to the Ijuego's draw. Cell (c, r) covers x from 3c-3 to 3c
 * and z from 3r to 3r+3; draw(1, 3c, 3r) is the wall on its lower side and draw(2, 3c, 3r) the one
 * on its left side. Outer walls go with val 3, inner ones with val 1. The right side's walls are
 * drawn last, so the caller's last wall is always one of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneraMaze{
	
	private Ijuego juego;
	/// <summary>
	/// abajo[c,r] is the wall on the lower side of cell (c,r), with r==largo the top border;
	/// izquierda[c,r] is the wall on its left side, with c==ancho the right border.
	/// </summary>
	private bool[,] abajo,izquierda;
	
	public GeneraMaze(Ijuego juego){
		this.juego=juego;
	}
	
	public void Generar(int ancho,int largo,bool puerta){
		abajo=new bool[ancho,largo+1];
		izquierda=new bool[ancho+1,largo];
		for(int c=0;c<=ancho;c++){
			for(int r=0;r<=largo;r++){
				if(c<ancho)abajo[c,r]=true;
				if(r<largo)izquierda[c,r]=true;
			}
		}
		excava(ancho,largo);
		// The exit door replaces one outer wall on the top or right side, in the half away from
		// the start cell (0,0).
		int pc=-1,pr=-1;
		if(puerta){
			if(Random.Range(0,2)==0){
				pc=Random.Range(ancho/2,ancho);
			}else{
				pr=Random.Range(largo/2,largo);
			}
		}
		for(int r=0;r<=largo;r++){
			for(int c=0;c<ancho;c++){
				if(abajo[c,r]){
					bool borde=r==0 || r==largo;
					juego.draw(1,3*c,3*r,r==largo && c==pc,borde ? 3:1);
				}
			}
		}
		for(int c=0;c<=ancho;c++){
			for(int r=0;r<largo;r++){
				if(izquierda[c,r]){
					bool borde=c==0 || c==ancho;
					juego.draw(2,3*c,3*r,c==ancho && r==pr,borde ? 3:1);
				}
			}
		}
	}
	
	/// <summary>
	/// Depth-first search from the start cell: each step knocks down the wall to a random unvisited
	/// neighbour, and a dead end backs up the stack.
	/// </summary>
	private void excava(int ancho,int largo){
		bool[,] visto=new bool[ancho,largo];
		Stack<Vector2> pila=new Stack<Vector2>();
		visto[0,0]=true;
		pila.Push(new Vector2(0,0));
		List<int> vecinos=new List<int>();
		while(pila.Count>0){
			int c=(int)pila.Peek().x;
			int r=(int)pila.Peek().y;
			vecinos.Clear();
			if(c>0 && !visto[c-1,r])vecinos.Add(0);
			if(c<ancho-1 && !visto[c+1,r])vecinos.Add(1);
			if(r>0 && !visto[c,r-1])vecinos.Add(2);
			if(r<largo-1 && !visto[c,r+1])vecinos.Add(3);
			if(vecinos.Count==0){
				pila.Pop();
				continue;
			}
			switch(vecinos[Random.Range(0,vecinos.Count)]){
				case 0: izquierda[c,r]=false; c--; break;
				case 1: izquierda[c+1,r]=false; c++; break;
				case 2: abajo[c,r]=false; r--; break;
				case 3: abajo[c,r+1]=false; r++; break;
			}
			visto[c,r]=true;
			pila.Push(new Vector2(c,r));
		}
	}
}
